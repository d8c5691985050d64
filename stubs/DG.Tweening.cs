// Stand-in for the DOTween package: TutorialScript names its namespace and calls nothing in it.
namespace DG.Tweening
{
}
