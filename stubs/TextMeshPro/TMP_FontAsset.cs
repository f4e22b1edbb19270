// Stand-in for TextMeshPro's TMPro.TMP_FontAsset: a font asset, named only by TMP_FontWeights (src/TMPro).
namespace TMPro
{
	public class TMP_FontAsset : UnityEngine.Object
	{
	}
}
