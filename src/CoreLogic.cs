using UnityEngine;
using System.Collections;


/// <summary>
/// Drives the round through its states and enables car input only while in playing state.
/// </summary>
public class CoreLogic : MonoBehaviour
{
	#region Public variables
	//Enum para estados de juego
	public enum LevelState
	{
		nogame,        //estado que indica que no puedo jugar
		starting,   //entro en este estado para empezar la partida
		playing,    //estado de juego
		loseGame,  //estado al perder la partida
		winGame,	//estado al ganar la partida
		pauseGame,  //estado donde le doy pausa al juego
		continueforfree
	}

	//Configurar variables en el inspector
	[Space (20)]
	public LevelState currentLevelState;
	[Range(0,10),Space(20)]
	public float timeToCloseIfLose;
	[Range(0,10),Space(5)]
	public float timeToCloseIfWin;
	[Range(0,10),Space(5)]
	public float timeToStartPlaying;
	[Space(5),Range(0,10)]
	public float timeAfterPause;
	[Space(5),Range(0,10)]
	public float timeAfterContinueForFree;

	[Header("Has continue for 'free'?")]
	public bool hasContinueForFree;
	[Space(5)]
	public GameObject car;
	#endregion

	#region Protected variables
	protected InputManager inputManager;

	//Notificaciones
	protected Notification OnStartLevel;
	protected Notification OnLoseGame;
	protected Notification OnReturnFromPause;
	protected Notification OnContinueForFree;
	protected Notification OnReturnFromContinue;
	#endregion

	#region Protected methods
	/// <summary>
	/// Initialize methods
	/// </summary>
	protected void Awake() {
		//Obtenemos las notificaciones que se enviaran via OnNotification directamente de la instancia
		OnStartLevel = new Notification (NotificationTypes.onstartgame);
		OnLoseGame = new Notification (NotificationTypes.onlosegame);
		OnReturnFromPause = new Notification (NotificationTypes.onreturntofrompause);
		OnContinueForFree = new Notification (NotificationTypes.onenablecontinueforfree);
		OnReturnFromContinue = new Notification (NotificationTypes.onreturnfromcontinue);

		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnPlayerDie), NotificationTypes.onplayerdie);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnWinGame), NotificationTypes.onwingame);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnPauseGameOn), NotificationTypes.onpausegameon);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnPauseGameOff), NotificationTypes.onpausegameoff);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnContinueForFreeTrue), NotificationTypes.oncontinueforfreetrue);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnContinueForFreeFalse), NotificationTypes.oncontinueforfreefalse);

		inputManager = car.GetComponent<InputManager> ();
		// Input stays off until StartGame finishes its delay, so the player cannot drive during
		// the countdown.
		inputManager.enabled = false;
	}
		
	/// <summary>
	/// Actions this instance.
	/// </summary>
	/// <param name="nextState">Next state.</param>
	void Action(LevelState nextState){
		// The state is set before the switch; each case sets it again, and any state not listed
		// falls back to nogame.
		currentLevelState = nextState;
		switch(nextState){
		case LevelState.pauseGame:{
				//Cambio de estado interno
				currentLevelState = LevelState.pauseGame;
			}break;
		case LevelState.continueforfree:{
				//Cambio de estado interno
				currentLevelState = LevelState.continueforfree;
			}break;
		case LevelState.starting:{
				//Cambio de estado interno
				currentLevelState = LevelState.starting;
				//Iniciando
				ScoreManager.Instance.guiCoins.text = "0";
				ScoreManager.Instance.guiScore.text = "" + 0;
				StartCoroutine (StartGame ());
			}break;
		case LevelState.playing:{
				//Cambio de estado interno
				currentLevelState = LevelState.playing;
			}break;
		case LevelState.winGame:{
				//Cambio de estado interno
				currentLevelState = LevelState.winGame;
				//Ganando
				LockGameplay ();
				StartCoroutine (CloseView (true)); //Espera para cerrar la vista de juego, mostrar mensaje y volver al menu
			}break;
		case LevelState.loseGame:{
				//Cambio de estado interno
				currentLevelState = LevelState.loseGame;
				 //Perdiendo
				LockGameplay ();
				StartCoroutine (CloseView (false)); //Espera para cerrar la vista de juego y volver al menu
			}break;
		default:{
				currentLevelState = LevelState.nogame;
			}break;
		}
	}

	/// <summary>
	/// Lockgameplay this instance.
	/// </summary>
	void LockGameplay(){
		// Runs on both win and lose, so each ended round counts once in the total and session
		// games played.
		inputManager.enabled = false;
		GameDataSingleton.GetInstance.TotalGamesPlayed++;
		GameDataSingleton.GetInstance.GamesPlayedSession++;
		// Rounds are counted toward the next free gift or video only while those flags are 0, i.e.
		// not already available.
		if (GameDataSingleton.GetInstance.CanRecieveFreeCoins == 0)
			GameDataSingleton.GetInstance.GamesPlayedAfterFreeCoins++;
		if (GameDataSingleton.GetInstance.CanSeeNewVideo == 0)
			GameDataSingleton.GetInstance.GamesPlayedAfterVideo++;

		GameDataSingleton.GetInstance.SaveData ();

	}

	/// <summary>
	/// Closes the view.
	/// </summary>
	/// <returns>The view.</returns>
	/// <param name="gameWon">Game won.</param>
	IEnumerator CloseView(bool gameWon)
	{
		// The wait depends on the result; for example timeToCloseIfLose = 2 keeps the game view
		// open 2 s after losing.
		float time = Time.timeSinceLevelLoad + timeToCloseIfWin;
		if(!gameWon) time = Time.timeSinceLevelLoad + timeToCloseIfLose;
		while(Time.timeSinceLevelLoad < time)
		{
			// WaitForSeconds(0) yields about one frame, so this loop re-checks the deadline each
			// frame.
			yield return new WaitForSeconds (0f);
		}

		//Si gano no mandar esta notificacion, deja que el VideoRewardManager de la notificacion
		if (!gameWon) {
			NotificationCenter.defaultCenter.postNotification (OnLoseGame);
		}

		ButtonsController.SActiveView (ViewManager.CurrentView.nextDefaultView);
	}

	/// <summary>
	/// Starts the game.
	/// </summary>
	/// <returns>The game.</returns>
	IEnumerator StartGame()
	{
		// PreStart runs at once, before the timeToStartPlaying delay, so setup is visible during
		// the countdown.
		GameManager.Instance.PreStart ();
		//Set timer to start player
		yield return new WaitForSeconds (timeToStartPlaying);
		Action (LevelState.playing);
		// Input is enabled only after the playing state is set, and the start notification is
		// posted after both.
		inputManager.enabled = true;
		//Send notification
		NotificationCenter.defaultCenter.postNotification (OnStartLevel);
	}

	IEnumerator FinishPausetime()
	{
		yield return new WaitForSeconds (timeAfterPause);
		inputManager.enabled = true;
		// Unlike StartGame, the return notification is posted before the state goes back to
		// playing.
		NotificationCenter.defaultCenter.postNotification (OnReturnFromPause);
		Action (LevelState.playing);
	}

	/// <summary>
	/// Continues for free waiting time.
	/// </summary>
	/// <returns>The for free waiting time.</returns>
	IEnumerator ContinueForFreeWaitingTime()
	{
		yield return new WaitForSeconds (timeAfterContinueForFree);
		inputManager.enabled = true;
		NotificationCenter.defaultCenter.postNotification (OnReturnFromContinue);
		Action (LevelState.playing);
	}

	/// <summary>
	/// Raises the player die event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnPlayerDie(Notification note) {
		// With continue enabled a death does not end the round; input is frozen and the game waits
		// for a continue-true or continue-false notification.
		if (hasContinueForFree) {
			Action (LevelState.continueforfree);
			// Input is disabled after the state change so the car stops taking input while the
			// continue offer is shown.
			inputManager.enabled = false;
			NotificationCenter.defaultCenter.postNotification (OnContinueForFree);
		} else
			Action (LevelState.loseGame);
	}

	/// <summary>
	/// Raises the win game event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnWinGame(Notification note) {
		Action (LevelState.winGame);
	}

	/// <summary>
	/// Raises the pause game on event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnPauseGameOn(Notification note){
		// Input is frozen before the state changes so no input arrives in the pause state.
		inputManager.enabled = false;
		Action (LevelState.pauseGame);
	}

	/// <summary>
	/// Raises the pause game off event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnPauseGameOff(Notification note){
		// Leaving pause waits timeAfterPause seconds before input comes back.
		StartCoroutine (FinishPausetime ());
	}

	/// <summary>
	/// Raises the continue for free true event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnContinueForFreeTrue(Notification note){
		StartCoroutine (ContinueForFreeWaitingTime ());
	}

	/// <summary>
	/// Raises the continue for free false event.
	/// </summary>
	/// <param name="note">Note.</param>
	void OnContinueForFreeFalse(Notification note){
		Action (LevelState.loseGame);
	}




	#endregion

	#region Public methods
	/// <summary>
	/// Disables the logic.
	/// </summary>
	public void DisableLogic() {
		inputManager.enabled = false;
		Action(LevelState.nogame);
		// The component is disabled last, after input is off and the state is nogame.
		this.enabled = false;
	}

	/// <summary>
	/// Enables the logic.
	/// </summary>
	public void EnableLogic() {
		// Starting the state triggers the start coroutine; the component is re-enabled afterwards
		// in the same call.
		Action(LevelState.starting);
		this.enabled = true;

	}
	#endregion
}
