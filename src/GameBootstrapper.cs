using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Disney.MobileNetwork;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.Utility.DesignPatterns;
using VelreNor.TheGoodDinosaur;

public class GameBootstrapper : MonoBehaviour {

    public void Start () {
        Initialize();
    }

    /// <summary>
    /// Sets up the parent object, Configurator, services, Logger and environment, which later init
    /// actions rely on.
    /// </summary>
    protected void BootStrapInitialization() {
        //create an object to parent all the system objects
        GameObject initializationObjectsParent = new GameObject();
        initializationObjectsParent.name = "_InitializedObjects";
        Disney.LaunchPadFramework.CrossPlatformInitAction.DefaultGameObjectParent = initializationObjectsParent.transform;
        // Keeps the parent of every system object alive across scene loads.
        DontDestroyOnLoad (initializationObjectsParent);//singleton like object

        //only create these guys once, since we don't want multiples
        Configurator configurator = new Configurator();
        configurator.Init(false);
        Service.Set<Configurator>(configurator);
        // Runs after the Configurator is registered, so services created here can read it.
        ServiceUtils.CreateGameServices();

        //we use these two systems on every boot
        if (configurator.IsSystemEnabled("Logger")) {
            IDictionary<string, object> loggerConfig = configurator.GetDictionaryForSystem("Logger");
            Disney.LaunchPadFramework.Logger newLogger = new Disney.LaunchPadFramework.Logger();//singleton like, just do not want it to be a monobehavior
            newLogger.Configure(loggerConfig);
        }

        InitAction envInitAction = new InitActionEnvironmentManager();
        
        //try non interactive version
        envInitAction.EventDispatcher = new EventDispatcher();

        // Runs the environment action synchronously, so the environment is ready before the
        // InitManager starts.
        Disney.LaunchPadFramework.Utility.CoroutineHelper.RunCoroutineToCompletion(envInitAction.Perform());
    }
    
    protected void Initialize() {

        BootStrapInitialization();//build the EnvironmentManager and Configurator classes, basically the game's configuration system

        // Shares the global EventDispatcher, which only exists once CreateGameServices has run.
        InitManager initManager = new InitManager(Service.Get<EventDispatcher>());
        //register some InitActions so the InitManager knows about them
        initManager.AddInitAction(new InitActionLocalization());//load the localization tables;
		initManager.AddInitAction(new RensaVel.CoreUnitySystems.InitActionDMOAnalytics());
		initManager.AddInitAction (new RensaVel.CoreUnitySystems.InitActionReferralStore ());
        initManager.AddInitAction(new InitActionLocalNotificationPlugin());//might be nice to have right away
		initManager.AddInitAction(new InitActionKochava());
		initManager.AddInitAction(new RensaVel.CoreUnitySystems.InitActionAdColony());
		initManager.AddInitAction(new RensaVel.CoreUnitySystems.InitActionMoPub());
        initManager.AddInitAction(new InitActionHockeyApp());
        // Subscribes before Process, so the completion event cannot be missed.
        initManager.EventDispatcher.AddListener<InitCompleteEvent>( OnInitComplete );

        initManager.Process(false);        
    }
    
    /// <summary>
    /// Saved data is loaded before metrics and before the state machine is created.
    /// </summary>
    protected bool OnInitComplete (InitCompleteEvent evt) {
        EncryptedPlayerPrefs.Load();

        // add some game objects which are singletons / services
        Singleton<PromptManager>.Instance.Load();

        Metric.Init();
        Metric.PageView(ENavigation.SPLASH_SCREEN);
        Metric.FTUE(0, "first_boot");
        Singleton<TGD_AdManager>.Instance.Prepare();

        Disney.LaunchPadFramework.Logger.LogDebug(this, "Initialization complete in GameBootstrapper");

        //want to show splash screen now
        StartCoroutine(LoadGame());
        return false;
    }

    protected IEnumerator LoadGame() {

        // Keeps the splash screen up for 1.5 seconds before the second FTUE step.
        yield return new WaitForSeconds(1.5f);

        Metric.FTUE(1, "splash_screen");

        // Destroy takes effect at the end of the frame, so the next line still runs.
        Destroy(gameObject);
        //from now on the flow state machine controls game logic
        Service.Get<GameFlowStateMachine>().CreateStateMachine(StateMachineStates.Boot);
    }
}
