// Stand-in for the More Games cross-promotion package: Show records and logs that it was shown.
using UnityEngine;

namespace VascoGames.MoreGames
{
	public class MoreGamesManager : MonoBehaviour
	{
		public bool shown;
		public void Show()
		{
			shown = true;
			Debug.Log("More games shown");
		}
	}
}
