/*
 * Records a gift sent to a receiver and when it was sent. update copies only the send time from
 * another record, leaving Id and ReceiverId unchanged.
 */
using util;
using manager;

namespace data
{
		public class SentGiftData
		{
				public SentGiftData ()
				{
				}

				public SentGiftData (string pReseiverId, long pDateSent)
				{
						this.ReceiverId = pReseiverId;
						this.DateSent = pDateSent;
				}

				public int Id { get; set; }

				public string ReceiverId { get; set; }

				public long DateSent { get; set; }

				public void update (SentGiftData curData)
				{
						this.DateSent = curData.DateSent;
				}
		}
}
