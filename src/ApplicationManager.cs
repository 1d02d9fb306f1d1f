/*
 * The application's start object in the scene. Awake fills App and adds one state component per
 * STATE; Start loads the save data and opens the title (MENU).
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	public enum STATE
	{
		MENU = 0,
		GAME,
		RANKING,
		STAGESELECT,
	}
	
	public enum LANGUAGE
	{
		JAPANESE = 0,
		ENGLISH,
	}
	
	[SerializeField]
	private UIManager m_UIManager;
	
	private StateManager<STATE, ApplicationManager> m_StateManager = new StateManager<STATE, ApplicationManager>();
	
	public static LANGUAGE CurrentLanguage
	{
		get { return Application.systemLanguage == SystemLanguage.Japanese ? LANGUAGE.JAPANESE : LANGUAGE.ENGLISH; }
	}
	
	public static string CurrentLangQuery
	{
		get { return CurrentLanguage == LANGUAGE.JAPANESE ? "ja" : "en"; }
	}
	
	void Awake()
	{
		App.UI = m_UIManager;
		App.State = m_StateManager;
		App.Ranking = gameObject.AddComponent<RankingController>();
		
		m_StateManager.AddState(STATE.MENU,			typeof(AppState_Menu),			this);
		m_StateManager.AddState(STATE.GAME,			typeof(AppState_Game),			this);
		m_StateManager.AddState(STATE.RANKING,		typeof(AppState_Ranking),		this);
		m_StateManager.AddState(STATE.STAGESELECT,	typeof(AppState_StageSelect),	this);
	}
	
	void Start()
	{
		SaveData.Load();
		m_StateManager.Change(STATE.MENU);
	}
}
