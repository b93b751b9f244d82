/*
 * In-game stat kinds, from score and missions to multi-kills and long shots.
 */
namespace Mirinia.Smokehead.GamePlayUI
{
	public enum GameDataType
	{
		Score,Mission,Achivement,HeadShot,
			Kill,DoubleKill,TripleKill,QuadKill,RageKill,LongShot
	}
}
