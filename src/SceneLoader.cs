using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneLoader : MonoBehaviour 
{
	public static SceneLoader Instance;
	/// <summary>
	/// Names must match the scene names exactly, because they are turned into strings to load
	/// scenes and the active scene name is parsed back into this enum.
	/// </summary>
	public enum Scenes
	{
		InitScene,
		OBTAVEL_Splash,
		Push,
		MainMenu,
		Sample,
		Game,
	}
	
	public enum TransitionMethod
	{
		Default,
		Tween,
		None,
	}
	
	private AdmobAd.AdLayout small_banner_default_pos = AdmobAd.AdLayout.Bottom_Centered;
	private Dictionary<Scenes, AdmobAd.AdLayout> small_banner_override = new Dictionary<Scenes, AdmobAd.AdLayout>{};
	/// <summary>
	/// Scenes where the small banner is hidden rather than shown.
	/// </summary>
	private List<Scenes> not_allowed_small_banner = new List<Scenes>{Scenes.Push, Scenes.MainMenu};
	/// <summary>
	/// Scenes where the interstitial is never shown during a scene change.
	/// </summary>
	private List<Scenes> not_allowed_interstitial = new List<Scenes>{Scenes.InitScene, Scenes.OBTAVEL_Splash, Scenes.Push};
	public bool splash_transition = true; //do logo animations
	bool in_transition = false; //so we don't launch the transition multiple times
	public List<Scenes> splash_scenes = new List<Scenes>{};
	public Scenes first_scene = Scenes.MainMenu;
	public Scenes push_scene = Scenes.Push;
	public float splash_duration = 2f;
	public float transition_duration = 1f;
	
	public TransitionMethod transition_method;
	
	public GameObject loading_screen;
	public GameObject fadeScreen;
	
	Image fade_image;

	private enum AnalyticsEvents
	{
		StartApplication,
		CloseApplication,
		LogScreen,
	}
	
	void Awake()
	{
		if (!Instance) 
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
			
			
			fade_image = fadeScreen.GetComponent<Image>();
			// Resolves Default once here, so that a Default passed to SwitchToScene always maps to
			// a concrete method.
			if(transition_method == TransitionMethod.Default)
			{
				transition_method = TransitionMethod.Tween;
			}
		}
	}
	
	void OnEnable()
	{
		ManagerGoogle.OnInterstitialShown += ShowLoadingScreen;
		ManagerGoogle.OnInterstitialClosed += OnInterClosed;
	}
	
	void OnDisable()
	{
		ManagerGoogle.OnInterstitialShown -= ShowLoadingScreen;
		ManagerGoogle.OnInterstitialClosed -= OnInterClosed;
	}
	
	void LogEvent(AnalyticsEvents _event, string _message = "")
	{
		switch(_event)
		{
			case AnalyticsEvents.StartApplication:
			case AnalyticsEvents.CloseApplication:
				GoogleAnalytics.Instance.LogEvent(_event.ToString(),_event.ToString(),"",0);
				break;
			case AnalyticsEvents.LogScreen:
				GoogleAnalytics.Instance.LogScreen(_message);
				break;
		}
	}
	
	void Start () 
	{
		// This overrides the inspector value, so the splash sequence always runs.
		splash_transition = true;
		if(splash_transition)
			StartCoroutine(SplashSequence());
		
		LogEvent(AnalyticsEvents.StartApplication);
	}
	
	void ShowBigBanner()
	{
		if(not_allowed_interstitial.Contains(Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name)) == false)
		{
			//this just shows the banner and continues after
			ManagerGoogle.Instance.ShowFullscreenBanner();
		}
	}
	
	void RepositionBanner()
	{
		Scenes cur_scene = Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name);
		// While a splash scene is active, the small banner is left as it is.
		if(splash_scenes.Contains(cur_scene) == false)
		{
			bool show_banner = not_allowed_small_banner.Contains(cur_scene) == false;
			if(show_banner)
			{
				AdmobAd.AdLayout new_banner_layout = small_banner_default_pos;
				if(small_banner_override.ContainsKey(cur_scene))
				{
					new_banner_layout = small_banner_override[cur_scene];
				}
				
				ManagerGoogle.Instance.RepositionSmallBanner(new_banner_layout);
				ManagerGoogle.Instance.ShowSmallBanner();
			}
			else
			{
				ManagerGoogle.Instance.HideSmallBanner();
			}
		}
	}
	
	void CompleteTransition()
	{
		in_transition = false;
		//ads-------------------------------
		RepositionBanner();
	}
	
	public void ShowLoadingScreen()//this is called from a Delegate of ManagerGoogle
	{
		loading_screen.SetActive(true);
	}

	/// <summary>
	/// Runs while the screen is covered, so audio is released and the interstitial appears before
	/// the next scene is visible.
	/// </summary>
	private void onScreenObscured()
	{
		AudioController.ReleaseStreams();
		ShowBigBanner();
	}
	
	void OnInterClosed()//ads subscriber
	{
		loading_screen.SetActive(false);
	}
	
	void LoadScene(string scene_to_load)
	{
		onScreenObscured();
		SceneManager.LoadScene(scene_to_load);
		// The load takes effect on a later frame, so the banner is placed once the scene is active.
		IEnumerator Complete()
		{
			while(SceneManager.GetActiveScene().name != scene_to_load)
				yield return null;
			CompleteTransition();
		}
		StartCoroutine(Complete());
	}
	
	public void OnApplicationQuit()
	{
		PlayerPrefs.Save();
		LogEvent(AnalyticsEvents.CloseApplication);
	}
	
	IEnumerator SplashSequence()
	{

		for(int i=0;i<splash_scenes.Count;i++)
		{
			SwitchToScene(splash_scenes[i]);
			// The splash is shown for splash_duration once its transition has completed, so the next
			// switch is not dropped.
			while(IsLoadingLevel())
				yield return null;
			yield return new WaitForSeconds(splash_duration);
		}
		// After the splash scenes, the push scene is chosen only when news is available.
		SwitchToScene((ObtavelPushService.Instance.AreNewsAvailable())? push_scene : first_scene);
	}
	
	public bool IsLoadingLevel()
	{
		return in_transition;
	}
	
	//two transitions: instant load or tween fade
	public void SwitchToScene(Scenes target_scene, TransitionMethod method = TransitionMethod.Default, float override_duration = -1f)
	{
		// A request made during a transition is dropped, not queued. in_transition is cleared only
		// by CompleteTransition.
		if(IsLoadingLevel() == false)//do nothing if in the middle of changing scenes
		{
			in_transition = true;
			if(method == TransitionMethod.Default)
				method = transition_method;
			
			// A negative override falls back to transition_duration. For example, -1 gives 1s,
			// while 0 gives an instant fade.
			float transition_dur = (override_duration<0)?transition_duration:override_duration;
			
			string target_scene_name = target_scene.ToString();
			
			LogEvent(AnalyticsEvents.LogScreen,target_scene.ToString());

			switch(method)
			{
				case TransitionMethod.None:
					LoadScene(target_scene_name);
	
					break;
				case TransitionMethod.Tween:
					StartTransition(target_scene_name, fade_image, transition_dur);
	
					break;
			}
		}
	}
	

	/// <summary>
	/// open=true fades the image out, then deactivates it and runs the callback. open=false
	/// activates the image and fades it in.
	/// </summary>
	public static void SceneTransition (bool open, TweenCallback callback, Image fade_image, float fadeTime)
	{
		if (open)
		{
			//if scene needs to be revealed, open == true
			//if screen needs to be hidden, open == false
			TweenCallback disableImage = () =>
			{
				fade_image.gameObject.SetActive(false);

				if(callback != null)
				{
					callback();
				}
			};

			// The reveal tween runs on scaled time, unlike the hiding tween.
			fade_image.DOFade(0f,fadeTime).OnComplete (disableImage);
		}
		else
		{
			fade_image.gameObject.SetActive(true);
			//the tween uses unscaled time so the fade still runs while the game is paused
			fade_image.DOFade(1f,fadeTime).OnComplete (callback).SetUpdate(true);
		}
	}
	
	/// <summary>
	/// Order: fade in, obscured work (audio and interstitial), load, wait for the scene to become
	/// active, fade out, then CompleteTransition.
	/// </summary>
	public void StartTransition(string scene_to_load, Image fade_image, float transition_duration)
	{
		if(fade_image != null)
		{
			TweenCallback StartLoading = () =>
			{
				SceneManager.LoadScene(scene_to_load);
				StartCoroutine(WaitForTransitionComplete(scene_to_load, transition_duration, fade_image));
			};
			
			//"false and true", is a matter of FadeIn screen or FadeOut
			SceneTransition(false, () => 
			{
				//This will trigger the interstitial
				onScreenObscured();
				
				StartLoading();
			}, fade_image, transition_duration);
		}
		else
		{
			Debug.Log("Fade image null");
		}
	}
	
	IEnumerator WaitForTransitionComplete(string level, float transition_duration, Image fade_image)
	{
		//wait until the next scene is loaded
		while(SceneManager.GetActiveScene().name != level)
			yield return null;
		
		SceneTransition(true, () => 
		{
			CompleteTransition();
		}, fade_image, transition_duration);
	}
}
