// Stand-in for the DOTween library's namespace: the game imports it but uses nothing from it.
namespace DG.Tweening {
}
