// Stand-in for the AdMob plug-in's namespace: GameController and InGameController name it in a
// using directive and call nothing of it.
namespace DI.Ads.AdMob
{
}
