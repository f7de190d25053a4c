// Stand-in for DOTween (DG.Tweening): the scripts import the namespace and call none of it.
namespace DG.Tweening
{
	public static class DOTween { }
}
