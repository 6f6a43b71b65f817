/*
 * Unity component at the center of the app. Awake builds the match, UI layer, camera manager,
 * tutorial and game controller, then hands this object's name to native plugins so they can send
 * replies back as calls to its public methods. Update turns frame time into whole milliseconds and
 * drives time, controller, tutorial and service in that order, while OnGUI splits events between
 * drawing and UI input. Startup continues through the native replies: the channel reply sets up
 * push registration, and the server name reply initializes Environment and moves the controller
 * into the authorizing state. Payment and webview close replies all report through the one
 * appPurchaseCallback.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class Game : MonoBehaviour {
        /// <summary>Message type of a state change asked for by a player's tap.</summary>
        public static int USER_ACTION = 1;
        /// <summary>
        /// Created in Awake after the tutorial; handleMessage, the server name callback and the
        /// match start methods move the game on by changing its state.
        /// </summary>
        private GameController m_gameController;
        private CameraManager m_cameraManager;
        private UILayer m_uiLayer;
        private Match m_match;
        private BaseService m_service;
        private TutorialController m_tutorial;
        private string m_error;
        private Root3D m_root3D;
        private UserV2 m_user;
        private float m_loading;

        /// <summary>
        /// Awake sets 1, which makes startLoading pick GamePortalPlatform; any other value falls
        /// back to LocalMockPlatform.
        /// </summary>
        private int m_platformType;
        // Platform info
        private BasePlatform m_platform;

        /// <summary>
        /// Set once startInit's one-time setup has run; it also stops later startLoading calls from
        /// replacing the platform.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// Receives every payment-style result: a receipt alone, or three strings, where three
        /// empty strings come from the user closing the webview. It is called without a null check,
        /// so it must be set before any of these replies arrive.
        /// </summary>
        private ICallable m_appPurchaseCallback;

        public String UNIQUE_DEVICE_ID;
        /// <summary>
        /// Set in startLoading; webviewCallback writes the login cache here, so it relies on
        /// startLoading having run.
        /// </summary>
        public String account_file_path;
        public String config_file_path;
        public bool loginWithWebView;
        public bool webViewIsClosed;
        public bool socialError;
        public bool connError;
        public bool dbTimeout;
        public String socialToken;
        public int giftCategory;

        public  int serverId;
        /// <summary>
        /// Stays "editor" until the native side reports a push token.
        /// </summary>
        public  String deviceToken;
        /// <summary>
        /// Static, so the push proxy is created at most once per process, however often InitPushYun
        /// runs.
        /// </summary>
        [System.NonSerialized]
        private static AndroidJavaObject pushYun;
        /// <summary>
        /// Quit prompt opened by the first Escape press; null while no prompt is open.
        /// </summary>
        YesNoPopup m_yesnoPopup;
        /// <summary>
        /// Escape presses counted toward quitting; reset to 0 when the prompt closes or times out.
        /// </summary>
        public int pressReturn;
        public bool isAddedQuit;
        /// <summary>
        /// Seconds left before an open quit prompt is dismissed.
        /// </summary>
        public float mytimer;
        /// <summary>
        /// "__Internal" binds these declarations to native functions linked into the app itself
        /// rather than into a separate library.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void setListenerName(string listenerName);
        [DllImport("__Internal")]
        public static extern void regiserChannel(string channel);
        [DllImport("__Internal")]
        public static extern void unRegiserChannel(string channel);
        [DllImport("__Internal")]
        public static extern void setGameObjectNameAndCallback(string gameObjectName, string callback);

        /// <summary>
        /// The device id stays empty until startLoading reads it.
        /// </summary>
        public Game()
        {
                this.UNIQUE_DEVICE_ID = string.Empty;
                this.deviceToken = "editor";
                this.m_initialized = false;
        }

        static Game()
        {
        }

        public virtual void onFailedToRegisteredForPushNotifications(string error)
        {
                Debug.Log(" -- Failed To Register Push Notifications: -- " + error);
        }

        public virtual void onRegisteredForPushNotifications(string token)
        {
                Debug.Log(" -- Device token: -- " + token);
                this.deviceToken = token;
        }

        /// <summary>
        /// Forwards the receipt as the only argument to the purchase callback.
        /// </summary>
        public virtual void onAppPurchasedFinished(string receipt)
        {
                Debug.Log(" -- onAppPurchasedFinished: -- ");
                object[] objectArray1 = new object[] { receipt };
                this.m_appPurchaseCallback.Call(objectArray1);
        }

        public virtual void onPushNotificationsReceived(string payload)
        {
                Debug.Log(" -- Received payload: -- " + payload);
        }

        /// <summary>
        /// Needs InitPushYun to have created the proxy first.
        /// </summary>
        public virtual void registerChannel(string channel)
        {
                Debug.Log("registerChannel");
                pushYun.Call("registerChannel", channel);
        }

        /// <summary>
        /// Push setup waits for this reply because InitPushYun registers under the channel name
        /// just stored. One channel value also points its payment helper at this object and at the
        /// payment callback below.
        /// </summary>
        public virtual void getChannelCallback(string channel)
        {
                Debug.Log("Channel: " + channel);
                Environment.setChannel(channel);
                if (Environment.getChannel() == "Huawei")
                {
                        HuaweiPayHelper.setGameObject(gameObject.name);
                        HuaweiPayHelper.setCallback("huaweiCallback");
                }

                InitPushYun();
        }

        public virtual void getVersionCallback(string version)
        {
                Debug.Log("Version: " + version);
                Environment.setVersion(version);
        }

        /// <summary>
        /// Environment.init runs only after the server name is stored. Only then does the
        /// controller enter the authorizing state and are server time and the event list requested;
        /// the event reply lands in onCallFinish.
        /// </summary>
        public virtual void getServerNameCallback(string serverName)
        {
                Debug.Log("ServerName: " + serverName);
                Environment.setServerName(serverName);
                Environment.init();
                this.m_gameController.changeState(GameState.GAME_AUTHORIZING_STATE);
                TimeUtil.getServerTime();
                ServiceLayer.getService().getEvent(new Hashtable(), new StringCallback(onCallFinish));
        }
        public virtual void unRegisterChannel(string channel)
        {
                Debug.Log("unRegisterChannel");
                pushYun.Call("unRegisterChannel", channel);
        }

        /// <summary>
        /// Expects a JSON object with "token" and "content"; a missing key makes ToString throw.
        /// </summary>
        public virtual void textInputCallback(string jsonString)
        {
                Debug.Log(jsonString);
                Hashtable json = MiniJSON.MiniJSON.jsonDecode(jsonString) as Hashtable;
                TextInputHelper.setContent(json["token"].ToString(), json["content"].ToString());
        }

        /// <summary>
        /// Only a reply carrying "sign" is forwarded, as params, requestId and sign in that order;
        /// any other reply is only logged.
        /// </summary>
        public virtual void huaweiCallback(string jsonStr)
        {
                Debug.Log("huaweiCallback " + jsonStr);

                Hashtable dictionary = MiniJSON.MiniJSON.jsonDecode(jsonStr) as Hashtable;
                if (dictionary ["sign"] != null)
                {
                        string @params = dictionary ["params"] as string;
                        string requestId = dictionary ["requestId"] as string;
                        string sign = dictionary ["sign"] as string;
                        object[] objectArray1 = new object[] { @params, requestId, sign };
                        this.m_appPurchaseCallback.Call(objectArray1);
                }
        }

        /// <summary>
        /// Returns at once if the proxy exists. Otherwise it creates the Android proxy, names this
        /// object as listener so push replies reach its methods, turns on the notification sound
        /// and registers the current channel.
        /// </summary>
        public virtual void InitPushYun()
        {
                if (pushYun != null)
                {
                        return;
                }
                AndroidJavaClass jc = new AndroidJavaClass("com.tuisongbao.android.unity.PushYunProxy");
                pushYun = jc.CallStatic<AndroidJavaObject>("instance");
                pushYun.Call("setListenerName", gameObject.name);
                pushYun.Call("setNotificationRing", true);
                registerChannel(Environment.getChannel());

        }

        /// <summary>
        /// Close handler of the quit prompt: clears the Escape count and timer flag, then disposes
        /// the popup so the next Escape builds a new one.
        /// </summary>
        public virtual void onTipopupClosed()
        {
                isAddedQuit = false;
                pressReturn = 0;
                m_yesnoPopup.dispose();
                m_yesnoPopup = null;
                return;
        }

        /// <summary>
        /// Offers the same four social platforms as the overload below, with an empty image path;
        /// the result returns by name to onShareFinished.
        /// </summary>
        public virtual void onShare(string p_shareText)
        {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(Platform.SNS_SINA_WEIBO_PLATFORM);
                arrayList.Add(Platform.SNS_QZONE_PLATFORM);
                arrayList.Add(Platform.SNS_WECHAT_FRIEND_PLATFORM);
                arrayList.Add(Platform.SNS_WECHAT_FRIEND_CIRCLE_PLATFORM);
                SeAgent._presentSnsIconSheetView(p_shareText, string.Empty, arrayList, this.gameObject.name, "onShareFinished");
        }

        public virtual void onShare(string p_shareText, string p_shareImagePath)
        {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(Platform.SNS_SINA_WEIBO_PLATFORM);
                arrayList.Add(Platform.SNS_QZONE_PLATFORM);
                arrayList.Add(Platform.SNS_WECHAT_FRIEND_PLATFORM);
                arrayList.Add(Platform.SNS_WECHAT_FRIEND_CIRCLE_PLATFORM);
                SeAgent._presentSnsIconSheetView(p_shareText, p_shareImagePath, arrayList, this.gameObject.name, "onShareFinished");
        }

        /// <summary>
        /// A code of 200 counts as success and reports the share to the server for this user; any
        /// other code is a failure. Either result is shown in the "errorPopup" overlay, reused if
        /// one already exists, under the same title key.
        /// </summary>
        private void onShareFinished(string p_string)
        {
                Hashtable reply = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
                int code = UnityBuiltins.parseInt(reply["code"].ToString());
                string resultText = null;
                Hashtable taskParams;
                if (code == 200)
                {
                        resultText = Localization.getString("TXT_SHARE_SUCCESS");
                        taskParams = new Hashtable();
                        taskParams["userId"] = this.user.userId;
                        ServiceLayer.getService().shareTask(taskParams, new StringCallback(onCallShareFinished));
                }
                else
                {
                        resultText = Localization.getString("TXT_SHARE_FAIL");
                }
                ErrorPopup errorPopup = (ErrorPopup)this.getUI().findOverScreenByName("errorPopup");
                if (errorPopup == null)
                {
                        errorPopup = new ErrorPopup(this, Localization.getString("TXT_LABEL_ERROR"), resultText, true);
                }
                errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                this.getUI().overLayer.addElement(errorPopup);
        }

        private void onCallShareFinished(string p_string)
        {
        }

        /// <summary>
        /// Three kinds of message arrive. A user close sends three empty strings to the purchase
        /// callback. A notice close flags NoticeScreen. A JSON object is read as a trade result
        /// when it has "trade_no", otherwise as a login when it has "userId".
        /// </summary>
        public virtual void webviewCallback(string message)
        {
                Debug.Log(" -- Webview Callback -- ");
                if (message.Equals("__CLOSEDBYUSER__"))
                {
                        this.webViewIsClosed = true;
                        object[] @params = new object[3];
                        @params [0] = string.Empty;
                        @params [1] = string.Empty;
                        @params [2] = string.Empty;
                        this.m_appPurchaseCallback.Call(@params);
                }
                else if (message.Equals("__CLOSENOTICE__"))
                {
                        Debug.Log(" -- CLOSENOTICE -- " + message);
                        NoticeScreen.s_noticeIsClosed = true;
                }
                else
                {
                        Hashtable dictionary = MiniJSON.MiniJSON.jsonDecode(message) as Hashtable;
                        if (dictionary ["trade_no"] != null)
                        {
                                string outTradeNo = dictionary ["out_trade_no"] as string;
                                string tradeNo = dictionary ["trade_no"] as string;
                                string sign = dictionary ["sign"] as string;
                                object[] objectArray1 = new object[] { outTradeNo, tradeNo, sign };
                                this.m_appPurchaseCallback.Call(objectArray1);
                        }
                        else if (dictionary ["userId"] != null)
                        {
                                Hashtable loginResult = dictionary;
                                string userId = loginResult ["userId"] as string;
                                string userName = loginResult ["userName"] as string;
                                string token = loginResult ["token"] as string;
                                // The login is cached only when id, name and token are all
                                // non-empty. Each is stored Base64-encoded from UTF-8, e.g. "ab"
                                // becomes "YWI=", with isGuest false.
                                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(token))
                                {
                                        Hashtable param = new Hashtable();
                                        param["userId"] = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userId));
                                        param["userName"] = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userName));
                                        param["token"] = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(token));
                                        param["isGuest"] = false;
                                        String serializedStr = MiniJSON.MiniJSON.jsonEncode(param);
                                        System.IO.File.WriteAllText(this.account_file_path, serializedStr);
                                        this.loginWithWebView = true;
                                }
                        }
                }
        }

        /// <summary>
        /// Repaint events draw the UI; every other GUI event, such as layout or input, goes to
        /// update, which can therefore run several times per frame.
        /// </summary>
        public virtual void OnGUI()
        {
                if (Event.current.type == EventType.Repaint)
                {
                        this.m_uiLayer.render();
                }
                else
                {
                        this.m_uiLayer.update();
                }
        }

        /// <summary>
        /// Coroutine that locks the screen to one landscape side for half a second, then allows
        /// rotation again. A right-landscape device keeps that side; every other listed reading,
        /// including face up and portrait, locks left. An unknown orientation skips the lock.
        /// handleResize runs last in all cases.
        /// </summary>
        public virtual IEnumerator Start()
        {
                DeviceOrientation orientation = Input.deviceOrientation;
                if (orientation == DeviceOrientation.FaceDown || orientation == DeviceOrientation.FaceUp || orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown || orientation == DeviceOrientation.LandscapeLeft)
                {
                        Screen.orientation = ScreenOrientation.LandscapeLeft;
                        yield return new WaitForSeconds(0.5f);
                        Screen.orientation = ScreenOrientation.AutoRotation;
                }
                else if (orientation == DeviceOrientation.LandscapeRight)
                {
                        Screen.orientation = ScreenOrientation.LandscapeRight;
                        yield return new WaitForSeconds(0.5f);
                        Screen.orientation = ScreenOrientation.AutoRotation;
                }
                UIElement.handleResize();
        }

        /// <summary>
        /// Each native helper is given this object's name and a method name, so replies arrive as
        /// calls to the methods above. Channel, version and server name are requested only after
        /// their callbacks are set.
        /// </summary>
        public virtual void AddPlugins()
        {
                GetResourcesHelper.setGameObject(gameObject.name);
                GetResourcesHelper.setChannelCallback("getChannelCallback");
                GetResourcesHelper.setVersionCallback("getVersionCallback");
                GetResourcesHelper.setServerNameCallback("getServerNameCallback");
                GetResourcesHelper.init();
                GetResourcesHelper.GetChannel();
                GetResourcesHelper.GetVersion();
                GetResourcesHelper.GetServerName();
                WebViewHelper.setGameObject(gameObject.name);
                WebViewHelper.setCallback("webviewCallback");
                TextInputHelper.setGameObject(gameObject.name);
                TextInputHelper.setCallback("textInputCallback");
                WebViewCore.setGameObject(gameObject.name);
                WebViewCore.setCallback("webviewCallback");
        }

        /// <summary>
        /// Match is created as a ScriptableObject and then given this game; its halftime, game-over
        /// and overtime hooks point at the handlers near the end of this class. Plugins are added
        /// before the UI layer and camera are initialized, and Root3D is built last from the
        /// finished match.
        /// </summary>
        public virtual void Awake()
        {
                Debug.Log("Awake");
                this.m_cameraManager = new CameraManager();
                this.m_uiLayer = new UILayer(this);
                this.m_user = new UserV2();
                this.m_match = ScriptableObject.CreateInstance<Match>() as Match;
                this.m_match.construct(this);
                this.m_platformType = 1;
                this.m_match.registerHalftimeCallback(new VoidCallback(onHalfTime));
                this.m_match.registerGameOverCallback(new VoidCallback(onGameOver));
                this.m_match.registerOvertimeCallback(new VoidCallback(onOvertime));
                GameSettings.instance();
                this.m_tutorial = new TutorialController(this);
                this.m_gameController = new GameController(this);
                this.AddPlugins();
                this.m_uiLayer.init();
                this.m_cameraManager.init(this);
                this.m_service = ServiceLayer.getService();
                this.m_service.game = this;
                this.m_root3D = new Root3D(this.m_match);
                this.m_loading = 0;
        }

        /// <summary>
        /// Energy is refreshed only when focus is gained and the user has a positive maxEnergy.
        /// </summary>
        public virtual void OnApplicationFocus(bool flag)
        {
                bool focusGained = true;
                if (flag == focusGained && this.m_user.maxEnergy > 0)
                {
                        this.m_user.refreshEnergy();
                }
        }

        /// <summary>
        /// A false flag means the app is resuming. Server time and events are fetched again once a
        /// server name is known, and a loaded 3D profile is reloaded and its player model
        /// refreshed.
        /// </summary>
        public virtual void OnApplicationPause(bool p_flag)
        {
                Debug.Log("OnApplicationPause");
                if (!p_flag)
                {
                        if (Environment.getServerName() != null)
                        {
                                TimeUtil.getServerTime();
                                ServiceLayer.getService().getEvent(new Hashtable(), new StringCallback(onCallFinish));
                        }

                        if (this.m_root3D != null && this.m_root3D.profile3D != null)
                        {
                                Debug.Log("relogin");
                                this.m_root3D.isReloaded = true;
                                this.m_root3D.profile3D.load();
                                this.m_root3D.refreshPlayer3D();
                        }
                }
        }

        /// <summary>
        /// When "response" holds a list, each entry is deserialized into an OperationEventVo and
        /// the new list replaces the user's activityList. Each entry must be a Hashtable or the
        /// cast throws. A reply without that list leaves activityList unchanged.
        /// </summary>
        private void onCallFinish(string p_string)
        {
                Hashtable body = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
                if (body != null)
                {
                        Hashtable jsonResponse = body["jsonResponse"] as Hashtable;
                        ArrayList arrayList = null;
                        // A body without "jsonResponse" makes jsonResponse null and this lookup
                        // throws.
                        if (null != jsonResponse["response"])
                        {
                                arrayList = (jsonResponse["response"] as ArrayList);
                        }
                        if (null != arrayList)
                        {
                                ArrayList arrayList2 = new ArrayList();
                                Hashtable eventData;
                                OperationEventVo operationEventVo;
                                IEnumerator eventEnumerator = arrayList.GetEnumerator();
                                while (eventEnumerator.MoveNext())
                                {
                                        Hashtable je = (Hashtable)eventEnumerator.Current;
                                        eventData = je;
                                        operationEventVo = new OperationEventVo();
                                        operationEventVo.deserialize(eventData);
                                        arrayList2.Add(operationEventVo);
                                }
                                this.m_user.activityList = arrayList2;
                        }
                }
        }

        public virtual void init()
        {
                this.startLoading();
        }

        /// <summary>
        /// Both files live under persistentDataPath, and a missing config file is created holding
        /// an empty JSON object. The loading UI is installed on every call.
        /// </summary>
        public virtual void startLoading()
        {
                this.account_file_path = Application.persistentDataPath + "/AccountCache.txt";
                this.config_file_path = Application.persistentDataPath + "/Config.txt";
                this.UNIQUE_DEVICE_ID = SystemInfo.deviceUniqueIdentifier;
                if (!System.IO.File.Exists(this.config_file_path))
                {
                        System.IO.File.WriteAllText(this.config_file_path, MiniJSON.MiniJSON.jsonEncode(new Hashtable()));
                }
                if (!this.m_initialized)
                {
                        switch (this.m_platformType)
                        {
                        case 1:
                                this.m_platform = new GamePortalPlatform();
                                break;
                        case 2:
                                this.m_platform = new LocalMockPlatform();
                                break;
                        default:
                                this.m_platform = new LocalMockPlatform();
                                break;
                        }
                }
                this.m_uiLayer.installLoadingUI();
        }

        /// <summary>
        /// match.init runs on every call. Settings, global vectors, the idle camera 0 and the idle
        /// match are set up only once, guarded by m_initialized.
        /// </summary>
        public virtual void startInit()
        {
                this.m_match.init();
                if (!this.m_initialized)
                {
                        GameSettings.instance().init();
                        Vector2D.initializeGlobal();
                        this.m_cameraManager.selectCamera(0);
                        this.m_match.beginIdle();
                        this.m_initialized = true;
                }
        }

        /// <summary>
        /// p_type is not used; the message is taken as the name of the next controller state.
        /// </summary>
        public virtual void handleMessage(int p_type, string p_message)
        {
                this.m_gameController.changeState(p_message);
        }

        public virtual void startMatchIdle()
        {
                this.m_match.beginIdle();
                this.m_match.instantMove();
        }

        public virtual void showLandingUI()
        {
                this.m_uiLayer.installLandingUI();
        }

        /// <summary>
        /// Selects camera 1 rather than the idle camera 0 before resetting and starting the match,
        /// then moves the controller from landing to match. The overload below passes its three
        /// values through to beginMatch.
        /// </summary>
        public virtual void startMatch()
        {
                this.m_cameraManager.selectCamera(1);
                this.m_match.init();
                this.m_match.beginMatch();
                this.m_gameController.changeState(GameState.LANDING_TO_MATCH);
        }

        public virtual void startMatch(int p_home, int p_away, int p_period)
        {
                this.m_cameraManager.selectCamera(1);
                this.m_match.init();
                this.m_match.beginMatch(p_home, p_away, p_period);
                this.m_gameController.changeState(GameState.LANDING_TO_MATCH);
        }

        public virtual void showMatchUI()
        {
                this.m_uiLayer.showMatchUI();
        }

        public virtual void resumeMatch()
        {
                this.m_match.resumeMatch();
                this.m_match.matchScreenExited();
                this.m_uiLayer.unhideMatchUI();
        }

        public virtual void resumeGame()
        {
                this.m_gameController.changeState(GameState.MATCH_TO_LANDING);
        }

        /// <summary>
        /// Interaction is refused while the controller is in the match option screen state or the
        /// error state.
        /// </summary>
        public virtual bool canInteract()
        {
                bool allowed = !((object)this.m_gameController.state is MatchOptionScreenState);
                if (allowed)
                {
                        allowed = !((object)this.m_gameController.state is ErrorState);
                }
                return allowed;
        }

        public virtual bool isUseMobageService()
        {
                return false;
        }


        public virtual Match getMatch()
        {
                return this.m_match;
        }

        public virtual Root3D getRoot3D()
        {
                return this.m_root3D;
        }


        public virtual UILayer getUI()
        {
                return this.m_uiLayer;
        }

        public virtual UserV2 user
        {
                get
                {
                        return this.m_user;
                }
        }

        public virtual BasePlatform platform
        {
                get
                {
                        return this.m_platform;
                }
        }

        public virtual int platformType
        {
                get
                {
                        return this.m_platformType;
                }
        }

        public virtual ICallable appPurchaseCallback
        {
                get
                {
                        return this.m_appPurchaseCallback;
                }
                set
                {
                        this.m_appPurchaseCallback = value;
                }
        }

        public virtual float loading
        {
                get
                {
                        return this.m_loading;
                }
                set
                {
                        this.m_loading = value;
                }
        }

        public virtual string error
        {
                get
                {
                        return this.m_error;
                }
                set
                {
                        this.m_error = value;
                }
        }

        public virtual GameController gameController
        {
                get
                {
                        return this.m_gameController;
                }
        }

        public virtual TutorialController tutorial
        {
                get
                {
                        return this.m_tutorial;
                }
        }

        public virtual void updateCamera(double p_alpha)
        {
                this.m_cameraManager.update((float)p_alpha);
        }

        /// <summary>
        /// A null camera manager, as before Awake runs, makes this do nothing.
        /// </summary>
        public virtual void resetCurrentCamera()
        {
                if (null == this.m_cameraManager)
                {
                        return;
                }
                this.m_cameraManager.resetCurrentCamera();
        }

        /// <summary>
        /// Frame time is truncated to whole milliseconds, e.g. 0.0167 s becomes 16, and the dropped
        /// fraction is not carried to the next frame.
        /// </summary>
        public virtual void Update()
        {
                int deltaMs = (int)(Time.deltaTime * 1000);
                TimeUtil.update(deltaMs);
                this.m_gameController.update(deltaMs);
                this.m_tutorial.update(deltaMs);
                this.m_service.update();
                // The first Escape press opens a quit prompt and starts a 5-second window; a
                // second press while the count stands quits the app. E.g. a press at 0 s shows the
                // prompt, and a press at 3 s makes the count 2 and quits. With no second press,
                // the prompt is dismissed after about 5 s and the count resets.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                        this.pressReturn++;
                        if (pressReturn >= 2)
                        {
                                this.pressReturn = 0;
                                Application.Quit();
                        }
                        else if (this.m_uiLayer != null)
                        {
                                if (this.m_yesnoPopup == null)
                                {
                                        string quitText = Localization.getString("TXT_LABEL_QUITSURE");
                                        this.m_yesnoPopup = new YesNoPopup(this, quitText);
                                        this.m_uiLayer.errorLayer.addElement(this.m_yesnoPopup);
                                        this.m_yesnoPopup.addCloseFunction(new VoidCallback(onTipopupClosed));
                                        this.isAddedQuit = true;
                                        mytimer = 5.0f;
                                }
                        }
                }
                // Counts down only while a prompt opened here is up; once the timer reaches zero,
                // the count, popup and flag are all cleared.
                if (this.isAddedQuit)
                {
                        if (mytimer > 0)
                        {
                                mytimer -= Time.deltaTime;
                        }
                        else
                        {
                                if (mytimer <= 0)
                                {
                                        pressReturn = 0;
                                        if (this.m_yesnoPopup != null)
                                        {
                                                this.m_yesnoPopup.dispose();
                                                this.m_yesnoPopup = null;
                                        }
                                        this.isAddedQuit = false;
                                }
                        }
                }
        }

        /// <summary>
        /// Shows the match UI again before returning the controller to the in-match state.
        /// </summary>
        public virtual void onGameResume()
        {
                this.m_uiLayer.unhideMatchUI();
                this.m_gameController.changeState(GameState.IN_MATCH_STATE);
        }

        /// <summary>
        /// Registered with the match in Awake, like the two handlers below; hides the match UI
        /// before showing the halftime window.
        /// </summary>
        private void onHalfTime()
        {
                this.m_uiLayer.hideMatchUI();
                this.m_uiLayer.showMatchHalfTimeWindow();
        }

        private void onGameOver()
        {
                this.m_uiLayer.hideMatchUI();
                this.m_uiLayer.showMatchEndWindow();
        }

        private void onOvertime()
        {
                this.m_uiLayer.showScreen(UIScreenFactory.MATCH_OVERTIME_WINDOW);
        }
        /// <summary>
        /// Sets the analytics user before starting its session.
        /// </summary>
        public virtual void analyticStart(string userId)
        {
                AeAgent._setUserId(userId);
                AeAgent._startSession();
        }

        public virtual void Main()
        {
        }

        private delegate void StringHandler(string p_value);

        private delegate void VoidHandler();

        /// <summary>
        /// Adapts a string handler to ICallable: only the first argument is used, and it reaches
        /// the handler as null if it is not a string.
        /// </summary>
        private class StringCallback : ICallable {

                private StringHandler m_handler;

                public StringCallback(StringHandler p_handler) {
                        this.m_handler = p_handler;
                }

                public object Call(object[] args) {
                        this.m_handler(args[0] as string);
                        return null;
                }

        }

        /// <summary>
        /// Adapts a no-argument handler to ICallable, ignoring all arguments.
        /// </summary>
        private class VoidCallback : ICallable {

                private VoidHandler m_handler;

                public VoidCallback(VoidHandler p_handler) {
                        this.m_handler = p_handler;
                }

                public object Call(object[] args) {
                        this.m_handler();
                        return null;
                }

        }
}
