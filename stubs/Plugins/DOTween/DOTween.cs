// Stand-in for the DOTween animation plug-in: CharacterScreen.cs imports its namespace and calls nothing from it.
namespace DG.Tweening
{
}
