/*
 * Drives the game's splash and login screen: it loads the server list from a service, lets the
 * player pick a server and sign in as a guest or through a web-view portal, then shows a loading
 * meter with rotating hints until loading finishes. The server-list reply feeds configured URLs
 * and versions, restores the last used server from a config file and builds the list and
 * current-server panel. Login saves the account and the chosen server id to files, then hands the
 * user to the platform. The per-frame update polls flags on the game object and switches to a
 * touch prompt that opens the main menu once loading reaches 100.
 */
using System;
using System.Collections;
using System.IO;
using Boo.Lang;
using MiniJSON;
using UnityEngine;
using UnityScript.Lang;
using ServerInfo = GameServerPath;
using Mathf = UnityEngine.Mathf;
using Random = UnityEngine.Random;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class SplashScreen : UIContainer
{
    /// <summary>
    /// Upper bound of the random hint number; with the hint-levels table it gives the keys of the
    /// TXT_LOADHINT_ strings.
    /// </summary>
    const int HINT_NUMBER = 43;
    /// <summary>
    /// Time of the last hint change; update swaps the hint when more than 10 seconds have passed
    /// since it.
    /// </summary>
    float m_lastTime;
    int m_hintIndex;
    /// <summary>
    /// Decoded from the loadingHints resource: maps a hint number, as a string key, to the minimum
    /// user level that may see it.
    /// </summary>
    Hashtable m_hintLevels;
    UILabel m_hints;
    Game m_game;
    UIMeterFill m_meter;
    UIImage m_touch;
    UIImage m_meterOut;
    UILabel m_version;

    UILabel m_currentServerLabel;
    UILabel m_currentServerNoLabel;
    UILabel m_currentServerStatusLabel;
    UIButton m_currentServerBtn;
    UIContainer m_currentServerView;
    UIButton m_loginBtn;
    UILabel m_loginLbl;

    UIContainer m_serverListView;
    UISwipeListVertical m_serverList;
    UIButton m_serverListBack;
    /// <summary>
    /// The chosen server's entry from the server list; the login view, login and the config file
    /// all read it.
    /// </summary>
    Hashtable m_currentServerData;
    /// <summary>
    /// The decoded gameServerList array from the server-list reply, kept for the swipe list and
    /// server lookups.
    /// </summary>
    object m_serverListData;

    UIContainer m_accountView;
    UILabel m_accountLbl;
    UIImage m_accountBg;
    UIButton m_logoutBtn;
    UIButton m_gpBtn;
    /// <summary>
    /// Account values, filled from the account file, from the device id for a new guest, or cleared
    /// on logout.
    /// </summary>
    string userId;
    string userName;
    string token;
    /// <summary>
    /// Starts true, so without an account file login goes the guest route.
    /// </summary>
    bool isGuest = true;

    int m_timecount;
    /// <summary>
    /// Set when login starts; m_endTime is set on the first frame loading reaches 100.
    /// </summary>
    float m_startTime;
    float m_endTime;

    /// <summary>
    /// The layout must be parsed before _setupLocal looks up views. The server list is requested
    /// before the hint levels are decoded.
    /// </summary>
    public SplashScreen(Game p_game) : base(true)
    {
        m_game = p_game;
        parseFile("UIData/Splash");

        getServerList();

        m_hintLevels = MiniJSON.MiniJSON.jsonDecode((Resources.Load("Localization/loadingHints") as TextAsset).text) as Hashtable;

        _setupLocal();
    }

    public override void update()
    {
        base.update();

        // Each game flag is cleared before it is handled, so each event is acted on once per set.
        if (m_game.loginWithWebView == true) {
            m_game.loginWithWebView = false;
            loadAccountAndSet();
        }

        if (m_game.socialError) {
            m_game.socialError = false;
            ErrorPopup errPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_LOGINERROR"),
                Localization.getString("TXT_LABEL_TOKENTIMEOUT"));
            errPopup.setButtonText(Localization.getString("TXT_LABEL_RELOGIN"));
            // Closing this popup runs reLogin, which logs out and reopens the portal web view.
            errPopup.addCloseFunction(new CallableAdapter((Action)reLogin));
            m_game.getUI().overLayer.addElement(errPopup);
        }

        if (m_game.connError) {
            m_game.connError = false;
            ErrorPopup errPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_CONNERROR"),
                Localization.getString("TXT_LABEL_SERVEROFF"));
            errPopup.setButtonText(Localization.getString("TXT_BUTTON_CLOSE"));
            // Closing this popup runs changeToCurrView, which takes the screen back to server
            // selection.
            errPopup.addCloseFunction(new CallableAdapter((Action)changeToCurrView));
            m_game.getUI().overLayer.addElement(errPopup);
        }

        if (m_game.dbTimeout) {
            m_game.dbTimeout = false;
            // A database timeout retries the whole login with the current server.
            loginAppServer();
        }

        // 解决进入游戏主界面返回，提示loading，hints一直保持在原先获取的界面的bug
        if (Time.time - m_lastTime > 10f) {
            m_lastTime = Time.time;
            m_hints.text = Localization.getString("TXT_LOADHINT_" + m_hintIndex);
            getNewHintIndex();
        }

        if (m_game.loading > 0) m_meter.visible = true;

        // Loading is a 0–100 value; at 100 the bar gives way to the touch prompt. From then on a
        // mouse-button release, a tap on touch devices, sends the main-menu state.
        if (m_game.loading == 100) {
            switchToTouch(true);
            if (Input.GetMouseButtonUp(0)) {
                m_game.handleMessage(0, GameState.MAIN_MENU_STATE);
            }

            // Records the end time only once, on the first frame loading reaches 100.
            if (!(m_endTime > 0)) {
                m_endTime = Time.time;
            }
        }
    }
    void _setupLocal()
    {
        m_meter = getView("meter") as UIMeterFill;
        m_touch = getView("touchInfo") as UIImage;
        m_meterOut = getView("loadBar") as UIImage;
        m_version = getView("version") as UILabel;
        setVersionLabel();

        UIImage lasers = getView("LASERS") as UIImage;

        // Picks the first hint before the label exists; the label then shows that hint.
        getNewHintIndex();

        m_hints = getView("hints") as UILabel;
        m_hints.visible = false;
        m_hints.text = Localization.getString("TXT_LOADHINT_" + m_hintIndex);
        m_lastTime = Time.time;
        // Resets loading so update and render start from an empty bar.
        m_game.loading = 0;
        m_meter.percent = 0;
        
        m_meterOut.visible = false;
        lasers.visible = false;
        m_meter.visible = false;
        m_touch.visible = false;

        m_currentServerView = getView("currentServerView") as UIContainer;
        m_currentServerView.visible = false;

        m_loginBtn = getView("loginBtn") as UIButton;
        m_loginBtn.addClickCallback(new CallableAdapter((Action)loginAppServer));
        m_loginLbl = getView("loginLbl") as UILabel;

        m_serverListView = getView("serverListView") as UIContainer;
        m_serverListView.visible = false;

        m_accountView = getView("userinfoView") as UIContainer;
        m_accountLbl = getView("userinfoLbl") as UILabel;
        m_accountLbl.visible = false;
        m_accountBg = getView("userinfoBg") as UIImage;
        m_accountBg.visible = false;

        m_logoutBtn = getView("logoutBtn") as UIButton;
        m_logoutBtn.visible = false;
        m_logoutBtn.addClickCallback(new CallableAdapter((Action)logoutGamePortal));

        m_gpBtn = getView("gpBtn") as UIButton;
        m_gpBtn.addClickCallback(new CallableAdapter((Action)openWebView));
        m_gpBtn.visible = false;
        // A saved account file skips the portal button and shows the welcome view. Without one,
        // the player can open the portal login.
        if(File.Exists(m_game.account_file_path))
            loadAccountAndSet();
        else m_gpBtn.visible = true;

        m_serverListBack = getView("serverlistBack") as UIButton;
        m_serverListBack.addClickCallback(new CallableAdapter((Action)closeServerList));
        m_serverListBack.visible = false;
        // Sets the back button's alpha to 0.75 at once, with zero duration and delay.
        m_serverListBack.tweenTo(0, 0, new Hash[] { new Hash { { "target", TargetVar.alpha }, { "value", 0.75f } } });
    }

    /// <summary>
    /// Reverses saveAccountAsFile: the three strings are stored Base64-encoded UTF-8, and isGuest
    /// as a plain bool. It also passes the token to the game and hides the portal web view.
    /// </summary>
    private void loadAccountAndSet()
    {
        Hashtable loadAccount = MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(m_game.account_file_path)) as Hashtable;
        userId = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)loadAccount["userId"]));
        userName = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)loadAccount["userName"]));
        token = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)loadAccount["token"]));
        isGuest = (bool)loadAccount["isGuest"];
        m_game.socialToken = token;
        m_accountLbl.text = Localization.getString("TXT_LABEL_WELCOMEBACK") + userName;
        m_accountLbl.visible = true;
        m_accountBg.visible = true;
        m_logoutBtn.visible = true;
        m_gpBtn.visible = false;
        WebViewHelper.RemoveWebView();
    }

    /// <summary>
    /// Ignored once loading has started, so the portal can't be opened mid-login.
    /// </summary>
    private void openWebView()
    {
        if (m_game.loading > 0) return;
        WebViewHelper.LoginGamePortal();
    }

    private void loginAppServer()
    {
        // Only a server whose status is 1 can be entered; any other status makes the login button
        // do nothing.
        if (UnityBuiltins.parseInt(m_currentServerData["status"].ToString()) != 1) return;
        if (isGuest == true) {
            // The first guest login takes the device id as the user id and saves it, so later
            // launches reuse the same guest account.
            if (String.IsNullOrEmpty(userId)) {
                userId = m_game.UNIQUE_DEVICE_ID;
                userName = "Guest";
                token = string.Empty;
                isGuest = true;
                saveAccountAsFile();
            }
            m_game.platform.initializeUser();
            m_game.platform.platformUser.uid = userId;
            m_game.platform.platformUser.nickname = userName;
            m_game.platform.platformUser.isGuest = true;
            m_game.platform.isCalled = true;
        } else if (isGuest == false && !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(token)) {
            m_game.platform.initializeUser();
            m_game.platform.platformUser.uid = userId;
            m_game.platform.platformUser.nickname = userName;
            m_game.platform.platformUser.token = token;
            m_game.platform.isCalled = true;
        }

        m_currentServerView.visible = false;
        m_meterOut.visible = true;
        m_hints.visible = true;
        // Slides the account panel up to Y = -100 after a 0.75 delay; changeToCurrView slides it
        // back to 15.
        m_accountView.tweenTo(0.75f, 0.25f, new Hash[] { new Hash { { "target", TargetVar.Y }, { "value", -100 } } });

        Hashtable jsonDic = null;
        // Keeps any other keys in the config file and only replaces serverId, which loadLastServer
        // reads on the next launch.
        if (File.Exists(m_game.config_file_path)) {
            jsonDic = MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(m_game.config_file_path)) as Hashtable;
        }else jsonDic = new Hashtable();

        jsonDic["serverId"] = m_currentServerData["serverId"];

        File.WriteAllText(m_game.config_file_path, MiniJSON.MiniJSON.jsonEncode(jsonDic));
        m_startTime = Time.time;
        m_game.analyticStart(userId);
    }

    /// <summary>
    /// Ignored while loading. It clears the account in memory and on disk, resets the web-view
    /// login flag so update won't reload the account, then returns to the server view.
    /// </summary>
    private void logoutGamePortal()
    {
        if (m_game.loading > 0) return;
        userId = null;
        userName = null;
        token = null;
        isGuest = true;
        File.Delete(m_game.account_file_path);
        m_game.loginWithWebView = false;
        changeToCurrView();
    }

    /// <summary>
    /// The loading bar is visible only after a login started, so the server view and panel position
    /// are restored only in that case. The account widgets are reset every time.
    /// </summary>
    private void changeToCurrView()
    {
        if (m_meterOut.visible) {
            m_meterOut.visible = false;
            m_currentServerView.visible = true;
            m_accountView.tweenTo(0, 0, new Hash[] { new Hash { { "target", TargetVar.Y }, { "value", 15 } } });
        }
        m_hints.visible = false;
        m_accountLbl.visible = false;
        m_accountBg.visible = false;
        m_logoutBtn.visible = false;
        m_gpBtn.visible = true;
    }

    /// <summary>
    /// Base64 keeps the strings as plain JSON text; a guest's empty token encodes to an empty
    /// string and decodes back the same.
    /// </summary>
    private void saveAccountAsFile()
    {
        Hashtable saveAccount = new Hashtable();
        saveAccount["userId"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userId));
        saveAccount["userName"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userName));
        saveAccount["token"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(token));
        saveAccount["isGuest"] = isGuest;
        string jsonStr = MiniJSON.MiniJSON.jsonEncode(saveAccount);
        File.WriteAllText(m_game.account_file_path, jsonStr);
    }

    /// <summary>
    /// Logout first clears the account and views; openWebView then brings up the portal again.
    /// </summary>
    private void reLogin()
    {
        logoutGamePortal();
        openWebView();
    }

    private void getServerList()
    {
        Hashtable request = new Hashtable();
        // The reply arrives later in serverCallback.
        request["device"] = Environment.getDeviceType();
        ServiceLayer.getService().getServerList(request, new CallableAdapter((Action<string>)serverCallback));
    }

    /// <summary>
    /// The network error whose close handler fetches the server list again.
    /// </summary>
    private void showServerListError()
    {
        ErrorPopup errPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_BADNETWORK"),
            Localization.getString("TXT_LABEL_CANNOTCONECT"));
        errPopup.addCloseFunction(new CallableAdapter((Action)getServerList));
        m_game.getUI().overLayer.addElement(errPopup);
    }

    /// <summary>
    /// An empty response shows a network error whose close handler fetches the list again. A
    /// non-zero statusCode shows the same error and retries only when it is closed.
    /// </summary>
    void serverCallback(string jsonCode)
    {
        if (jsonCode == null || jsonCode == string.Empty) {
            showServerListError();
            return;
        }

        // The reply is read as jsonResponse.statusCode plus jsonResponse.response, which holds
        // gameServerList and urlSettingList.
        Hashtable gameServerInfo = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
        Hashtable gameServerResponce = gameServerInfo["jsonResponse"] as Hashtable;
        int gameServerCode = Convert.ToInt32(gameServerResponce["statusCode"]);
        if (gameServerCode != ServiceLayer.SERVER_SUCCESS) {
            showServerListError();
            return;
        }
        Hashtable gameServerJson = gameServerResponce["response"] as Hashtable;
        m_serverListData = gameServerJson["gameServerList"];
        Array urlConfigs = gameServerJson["urlSettingList"] as Array;
        // Each URL setting is routed by its urlName; names not listed here are ignored.
        foreach (Hashtable urlConfig in urlConfigs) {
            string urlToSet = urlConfig["urlName"].ToString();
            if (urlToSet == "GP_API") {
                ServerInfo.AUG_HOME = urlConfig["urlPath"].ToString();
            }else if(urlToSet == "GP_LOGIN"){
                WebViewHelper.loginURL = urlConfig["urlPath"].ToString();
            }else if (urlToSet == "GP_APPKEY") {
                m_game.platform.appkey = urlConfig["urlPath"].ToString();
            }else if (urlToSet == "LATEST_VERSION") {
                m_latestVersion = urlConfig["urlPath"].ToString();
            } else if (urlToSet == "SUPPORT_VERSION") {
                m_supportVersion = urlConfig["urlPath"].ToString();
            }
        }
        // The current server must be restored before showLoginView reads it. The list is drawn
        // before the login view appears, and the version check comes last.
        loadLastServer();
        m_serverList = getView("serverList") as UISwipeListVertical;
        m_serverList.data = m_serverListData as Array;
        m_serverList.callback = new CallableAdapter((Action<object, int, int>)serverListCallback);
        m_serverList.draw();

        showLoginView();
        checkClientVersion();
    }

    private void showLoginView()
    {
        m_currentServerView.visible = true;
        m_currentServerBtn = getView("currentServerBtn") as UIButton;
        m_currentServerBtn.addClickCallback(new CallableAdapter((Action)selectServer));

        m_currentServerLabel = getView("currentServerLbl") as UILabel;
        m_currentServerStatusLabel = getView("currentServerStatusLbl") as UILabel;
        m_currentServerNoLabel = getView("currentServerNoLbl") as UILabel;

        // Without a restored server an empty id is passed, and getCurrentServerInfo then takes the
        // first list entry.
        string lastServerId = m_currentServerData != null ? m_currentServerData["serverId"].ToString() : string.Empty;
        getCurrentServerInfo(lastServerId);
    }

    /// <summary>
    /// Picks the saved server if it is open. Otherwise it keeps the last open server in the list.
    /// Example: saved id 2, list ids 1 (open), 2 (closed), 3 (open): server 1 is taken, 2 is
    /// skipped, and 3 replaces 1, so 3 is current.
    /// </summary>
    private void loadLastServer()
    {
        // Server 1 is the default when the config file or its serverId is missing or falsy.
        int lastServerId = 1;
        if (File.Exists(m_game.config_file_path)) {
            Hashtable jsonDic = MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(m_game.config_file_path)) as Hashtable;
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(jsonDic["serverId"])) lastServerId = UnityBuiltins.parseInt(jsonDic["serverId"].ToString());
        }
        foreach (Hashtable serverInfo in m_serverListData as Array) {
            int status = UnityBuiltins.parseInt(serverInfo["status"].ToString());
            int serverId = Convert.ToInt32(serverInfo["serverId"]);
            if (1 == status) {
                m_currentServerData = serverInfo;
                if (serverId == lastServerId) break;
            }
        }
    }

    private string m_latestVersion;
    private string m_supportVersion;
    /// <summary>
    /// Runs only when the server sent a LATEST_VERSION. A client below it gets a popup on the error
    /// layer, and closing it runs updateCallBack.
    /// </summary>
    private void checkClientVersion()
    {
        if (m_latestVersion != null && !m_latestVersion.Equals(string.Empty)) {
            int result = compareVersion(Environment.getVersion(), m_latestVersion);
            if (result < 0)
            {
                ErrorPopup errPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_NEWVERSION"),
                    Localization.getString("TXT_LABEL_CLIENTCANUPDATE"), true);
                errPopup.setButtonText(Localization.getString("TXT_LABEL_UPDATENOW"));
                errPopup.addCloseFunction(new CallableAdapter((Action)updateCallBack));
                m_game.getUI().errorLayer.addElement(errPopup);
            }
        }
    }

    /// <summary>
    /// Quits the app only when the client is also below SUPPORT_VERSION; between the two versions
    /// the popup just closes.
    /// </summary>
    private void updateCallBack()
    {
        if (m_supportVersion != null && !m_supportVersion.Equals(string.Empty)) {
            int result = compareVersion(Environment.getVersion(), m_supportVersion);
            if (result < 0)
                Application.Quit();
        }
    }

    /// <summary>
    /// Compares dot-separated parts as numbers from left to right; a missing part counts as 0.
    /// Example: "1.2" vs "1.10" compares 1 with 1, then 2 with 10, and returns -1; "1.2" vs "1.2.0"
    /// returns 0.
    /// </summary>
    private int compareVersion(string ver1, string ver2)
    {
        string[] srcVerValues = ver1.Split(".".ToCharArray());
        string[] srcVer2Values = ver2.Split(".".ToCharArray());

        int count = Math.Max(srcVerValues.Length, srcVer2Values.Length);
        for (int i = 0; i < count; i++) {
            int part1 = i < srcVerValues.Length ? UnityBuiltins.parseInt(srcVerValues[i]) : 0;
            int part2 = i < srcVer2Values.Length ? UnityBuiltins.parseInt(srcVer2Values[i]) : 0;
            if (part1 < part2) {
                return -1;
            }else if (part1 > part2) {
                return 1;
            }
        }
        return 0;
    }

    private void selectServer()
    {
        m_serverListBack.visible = true;
        m_currentServerView.visible = false;
        m_serverListView.visible = true;
    }

    private void closeServerList()
    {
        m_serverListBack.visible = false;
        m_serverListView.visible = false;
        m_currentServerView.visible = true;
    }

    /// <summary>
    /// Fills one list row; views are named "name.set,point". The hidden id label keeps the server
    /// id, which serverClick reads back.
    /// </summary>
    private void serverListCallback(object p_data, int p_set, int p_point)
    {
        var nameLbl = m_serverList.getView("serverNameLbl." + p_set + "," + p_point) as UILabel;
        var item = p_data as Hashtable;
        nameLbl.text = item["serverName"] as string;
        var idLbl = m_serverList.getView("serverId." + p_set + "," + p_point) as UILabel;
        idLbl.visible = false;
        idLbl.text = item["serverId"].ToString();
        int serverStatus = Convert.ToInt32(item["status"]);
        var statusLbl = m_serverList.getView("serverStatusLbl." + p_set + "," + p_point) as UILabel;
        statusLbl.text = item["description"] as string;
        var noLbl = m_serverList.getView("serverNoLbl." + p_set + "," + p_point) as UILabel;
        noLbl.text = transServerNo(item["serverId"].ToString());
        var disBtn = m_serverList.getView("serverNameBtn." + p_set + "," + p_point) as UIButton;
        // A status-0 row is grayed out and has its click callbacks removed; any other status makes
        // the row select that server.
        if (serverStatus == 0) {
            disBtn.wipeCallbacks();
            noLbl.color = Color.gray;
            nameLbl.color = Color.gray;
            statusLbl.color = Color.gray;
        } else {
            disBtn.addClickCallback(new CallableAdapter((Action<UIButton>)serverClick));
            noLbl.color = Color.white;
            nameLbl.color = Color.white;
            statusLbl.color = Color.white;
        }
    }

    /// <summary>
    /// Built from three localized pieces: a prefix, a per-id number string and a suffix.
    /// </summary>
    private string transServerNo(string serverId)
    {
        return Localization.getString("TXT_LABEL_SERVERNO1") + Localization.getString("TXT_NUMBER_" + serverId) + Localization.getString("TXT_LABEL_SERVERNO2");
    }

    private void serverClick(UIButton p_button)
    {
        // Maps the row button's name to the row's hidden id label. Example: "serverNameBtn.0,2"
        // becomes "serverId.0,2".
        string idName = p_button.name.ToString().Replace("NameBtn", "Id");
        var nameLbl = getView(idName) as UILabel;
        string selectServId = nameLbl.text;
        getCurrentServerInfo(selectServId);
    }

    /// <summary>
    /// Makes the server with this id current and applies its settings: labels, colors, hosts,
    /// notice URL and payment flag.
    /// </summary>
    private void getCurrentServerInfo(string serverId)
    {
        int i = 0;
        foreach (Hashtable data in m_serverListData as Array) {
            i++;
            // With no current server, the first entry is taken whatever the id.
            if (serverId == data["serverId"].ToString() || m_currentServerData == null) {
                m_currentServerData = data;
                break;
            }
        }
        m_currentServerLabel.text = m_currentServerData["serverName"] as string;
        m_currentServerNoLabel.text = transServerNo(m_currentServerData["serverId"].ToString());
        m_currentServerStatusLabel.text = m_currentServerData["description"] as string;
        int status = Convert.ToInt32(m_currentServerData["status"]);
        // A status-0 server is grayed out, including the login label; other servers are shown in
        // white.
        if (0 == status) {
            m_currentServerLabel.color = Color.gray;
            m_currentServerNoLabel.color = Color.gray;
            m_currentServerStatusLabel.color = Color.gray;
            m_loginLbl.color = Color.gray;
        } else {
            m_currentServerLabel.color = Color.white;
            m_currentServerNoLabel.color = Color.white;
            m_currentServerStatusLabel.color = Color.white;
            m_loginLbl.color = Color.white;
        }
        if (null != m_currentServerData["serverSubURL"] && m_currentServerData["serverSubURL"].ToString().Length > 0)
            Environment.SERVER_SUB_URL = m_currentServerData["serverSubURL"].ToString();
        Environment.setHosts((string)m_currentServerData["serverURL"]);
        // The game gets the entry's position in the list, counted from 1, not its serverId.
        // Example: a match at the third entry sets 3.
        m_game.serverId = i;
        WebViewCore.url = (string)m_currentServerData["noticeURL"];

        Debug.Log("============== WebViewCore.url  " + WebViewCore.url);
        m_serverListView.visible = false;
        m_currentServerView.visible = true;
        m_serverListBack.visible = false;

        // A payment value of 1 enables RMB purchases and any other value disables them; a missing
        // value leaves the setting unchanged.
        if (null != m_currentServerData["payment"]) {
            var paymentFlag = UnityBuiltins.parseInt(m_currentServerData["payment"].ToString());
            Environment.RMB_PURCHASE = (paymentFlag == 1) ? true : false;
        }
    }

    private void setVersionLabel()
    {
        m_version.text = Environment.getVersion();
    }

    public override void render()
    {
        base.render();

        // Scales loading from 0–100 to a 0–1 fill and tweens to it over 0.25. Example: loading 40
        // gives 0.4.
        m_meter.tweenFillTo(m_game.loading * 0.01f, 0.25f);
    }

    private void getNewHintIndex() {
        // Random.value lies in [0, 1], so the ceiling gives 0–43. Example: 0.5 × 43 = 21.5, so the
        // hint is 22.
        int newIndex = (int)Mathf.Ceil(Random.value * HINT_NUMBER);

        int level = UnityBuiltins.parseInt(m_hintLevels["" + newIndex].ToString());

        // A hint whose level is above the user's is rejected, and a new one is drawn by recursion
        // until one fits.
        if (null != m_game && null != m_game.user && (m_game.user as User).level >= level) m_hintIndex = newIndex;
        else getNewHintIndex();
    }

    /// <summary>
    /// Does nothing when passed false.
    /// </summary>
    private void switchToTouch(bool p_loaded)
    {
        if (p_loaded)
        {
            m_touch.visible = true;
            m_meterOut.visible = false;
            var lasers = getView("LASERS") as UIImage;
            lasers.visible = true;
        }
    }

    public override void dispose()
    {
        // The base container is disposed first; after that, the references held here are dropped
        // and the hint table is cleared.
        base.dispose(true, true);
        m_game = null;
        m_meter = null;
        m_touch = null;
        m_meterOut = null;
        m_version = null;
        if (m_hintLevels != null)
            m_hintLevels.Clear();
        m_hintLevels = null;
        m_currentServerLabel = null;
        m_currentServerNoLabel = null;
        m_currentServerBtn = null;
        m_currentServerView = null;
        m_serverListView = null;
        m_serverList = null;
        m_currentServerData = null;
        m_serverListData = null;
        m_accountView = null;
    }

    /// <summary>
    /// Wraps a C# delegate so it can be passed to the Boo-style UI callbacks. The target gets as
    /// many of the call arguments as it takes (a button passes itself to a no-argument handler).
    /// </summary>
    private sealed class CallableAdapter : ICallable
    {
        private readonly Delegate m_target;

        public CallableAdapter(Delegate target)
        {
            m_target = target;
        }

        public object Call(object[] args)
        {
            // A new UICallable wraps the delegate on every call and forwards the arguments.
            return new UICallable(m_target).Call(args);
        }
    }
}
