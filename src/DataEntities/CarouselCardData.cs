using System.Collections;
using util;

namespace DataEntities
{
	/// <summary>
	/// One card of the prize carousel (the config's "carousel" lists): the shop dog it stands for
	/// and the gene it shows.
	/// </summary>
	public class CarouselCardData
	{
		public int dogId;
		public int geneId;

		public CarouselCardData(IDictionary json)
		{
			dogId = Util.OptInt(json, "dog_id", 0);
			geneId = Util.OptInt(json, "gene_id", 0);
		}
	}
}
