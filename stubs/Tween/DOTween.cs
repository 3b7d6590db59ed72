// Stand-in for DG.Tweening (DOTween): the ease names that Graph Maker's animations take.
namespace DG.Tweening {
	public enum Ease {
		Unset, Linear, InQuad, OutQuad, InOutQuad
	}
}
