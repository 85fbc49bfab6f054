using UnityEngine;

public class MyAdManager : MonoBehaviour {

	public GameOptionsManager.GameType currentGameType;
}
