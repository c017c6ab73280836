// Stand-in for TextMesh Pro's 3D text component (no renderer): keeps the members src sets.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public Color color = Color.white;
		public string text;
		public int sortingOrder;
	}
}
