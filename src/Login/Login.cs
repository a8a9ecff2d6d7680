/*
 * Runs the login screen: it restores saved credentials, authenticates the player by username or
 * Steam, and then walks through a chain of server checks before handing off to scene loading.
 * Awake logs system info and starts a coroutine that loads config; when that finishes,
 * CheckMaintenanceMode runs. A successful login starts a callback chain. It waits for anti-cheat,
 * validates its token, checks the version and maintenance status, and fetches server time and
 * review id in parallel. It then prompts for email capture, validates the user, sets up the
 * player, checks email capture and player level, and finally starts the loading routine. Any step
 * can fail by writing _errorMessage, and Update turns that into a dialog on the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Authentication;
using Com.EltaRel.Utils;
using Fabric;
using ICSharpCode.SharpZipLib.Zip;
using Photon;
using Rewired;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using Svelto.Tasks.Unity;
using UnityEngine;
using WebServices;

namespace Login
{
	/// <summary>
	/// Implements IChainListener so signals bubbled up from child objects, such as LoginButton's,
	/// reach Listen. Failures are not shown where they happen: handlers only store text in
	/// _errorMessage, and Update presents it, which gives every callback one path to the UI.
	/// </summary>
	internal class Login : MonoBehaviour, Svelto.SignalChain.IChainListener
	{
		private void Awake()
		{
			// Registers the log callback before the rest of Awake, so an assert or exception
			// raised later in setup is captured in _errorMessage and shown by Update.
			this.InitializeStaticClasses();
			UnityLoggerCallback.AddLogger(new Action<string, string, LogType, Thread>(this.OnGenericError));
			this._loginFunnel = new ActionRouter();
			this._loginFunnel.LoginScreenOpened();
			// Keeps Update and the pending request callbacks running while the window is
			// unfocused, so the login chain can finish in the background.
			Application.runInBackground = true;
			Application.targetFrameRate = 60;
			Login.ValidateScreenResolution();
			Utility.Console.Log("System Date & Time: " + DateTime.Now);
			Utility.Console.Log("System UTC Date & Time: " + DateTime.UtcNow);
			Utility.Console.Log("RAM: " + SystemInfo.systemMemorySize);
			Utility.Console.Log("CPU: " + SystemInfo.processorType);
			Utility.Console.Log("OS: " + SystemInfo.operatingSystem);
			Utility.Console.Log("Unity Version: " + Application.unityVersion);
			Utility.Console.Log("Platform: " + Application.platform);
			Utility.Console.Log("Shader Level: " + SystemInfo.graphicsShaderLevel);
			Utility.Console.Log("Graphic Device: " + SystemInfo.graphicsDeviceName);
			Utility.Console.Log("Device Type: " + SystemInfo.graphicsDeviceType);
			Utility.Console.Log("Graphic Device ID: " + SystemInfo.graphicsDeviceID);
			// Cached for Update, which opens it on Escape whenever the loading screen is hidden.
			this._pauseMenu = UnityEngine.Object.FindObjectOfType<SetupSplashScreenPauseMenu>();
			this.LoadConfigData();
			TextAsset textAsset = Resources.Load("config/build_configuration_info") as TextAsset;
			// Resources.Load gives null when the asset is missing, and the cast gives null when
			// the asset is not a TextAsset; either case shows the unknown-version text.
			if (textAsset != null)
			{
				this.version.text = StringTableBase<StringTable>.Instance.GetReplaceString("#version", "[number]", textAsset.text);
			}
			else
			{
				this.version.text = StringTableBase<StringTable>.Instance.GetString("#version_unknown");
			}
			ErrorDialogueService.SetLoadingScreen(this.errorDialog.gameObject);
		}

		/// <summary>
		/// Shows the loading screen before the config coroutine starts; CheckMaintenanceMode hides
		/// it again only after CoroutineUtility.Load has completed.
		/// </summary>
		private void LoadConfigData()
		{
			this.ShowLoadingScreen(true);
			this.ChangeLoginState("#StringLoading");
			TaskRunner.Instance.Run(this.LoadConfigDataAndContinueExecution(new Action(this.CheckMaintenanceMode)));
		}

		private void CheckMaintenanceMode()
		{
			this._loginFunnel.ServerStatusChecked();
			this.ChangeLoginState("#StringCheckingServerStatus");
			// Stays empty when ConfigStore has no singleton, which never matches the tournament
			// region, so the maintenance flag then applies.
			string lastRegion = string.Empty;
			if (ConfigStore.HasSingleton())
			{
				ConfigStore.TryGetLastKnownRegion(PhotonRegionsManager.BEST_INITIALCONNECT_REGION_KEY, out lastRegion);
			}
			string maintenance;
			// Login is blocked only when the item is exactly "on" and the last known region is not
			// the tournament region. For example, with "on" and SOUTH_AMERICA_TOURNAMENT stored,
			// no error is raised.
			if (CoroutineUtility.TryGetItem<string>("maintenance", out maintenance) && maintenance == "on" && lastRegion != PhotonRegionsManager.SOUTH_AMERICA_TOURNAMENT)
			{
				string maintenanceMessage;
				if (!CoroutineUtility.TryGetItem<string>("MaintenanceMsg", out maintenanceMessage))
				{
					maintenanceMessage = StringTableBase<StringTable>.Instance.GetString("#ServerDown");
				}
				string errorMessage = string.Format("#ServerDownMessage {0}", maintenanceMessage);
				// Makes Update label the dialog button Quit and end the application when it is
				// pressed.
				this._errorMustQuit = true;
				this._errorMessage = errorMessage;
			}
			this.ShowLoadingScreen(false);
		}

		private void InitializeStaticClasses()
		{
			MainThreadCaller.Init();
		}

		/// <summary>
		/// Matches the MemberFilter signature: it returns true when the member carries an attribute
		/// of the type passed as objSearch, searching inherited attributes too.
		/// </summary>
		private static bool DelegateToSearchCriteria(MemberInfo objInfo, object objSearch)
		{
			return objInfo.IsDefined((Type)objSearch, true);
		}

		private void OnDestroy()
		{
			// A new delegate over the same target and method compares equal to the one added in
			// Awake, so this removes that registration.
			UnityLoggerCallback.RemoveLogger(new Action<string, string, LogType, Thread>(this.OnGenericError));
			this.ClearUpServiceLayer();
			ShutdownHandler.StopAndCleanupAllDefaultSchedulers();
		}

		private void ClearUpServiceLayer()
		{
			AuthenticationCleanup.SetCacheDirty();
			ServiceLocatorHolder.Reset();
			WebServicesCleanup.ClearQueue();
			NetworkCleanup.ClearTask();
			ServiceLayerCleanup.ClearQueue();
		}

		/// <summary>
		/// Only Assert and Exception entries become login errors; LogType.Error and warnings are
		/// ignored. A new entry overwrites any message Update has not shown yet.
		/// </summary>
		private void OnGenericError(string logString, string stackTrace, LogType type, global::System.Threading.Thread mainThread)
		{
			if (type == LogType.Assert || type == LogType.Exception)
			{
				this._errorMessage = logString;
				this._stackTrace = stackTrace;
			}
		}

		/// <summary>
		/// Clears the inputs and then refills them from PlayerPrefs. The stored strings are
		/// decrypted, and RememberMe defaults to off when the key is absent.
		/// </summary>
		private void Start()
		{
			CheckGameVersion.instance.CheckLatestBuild();
			this.SteamAvailable(SteamService.GetInstance().IsReady() && Login.SteamLoginEnabled);
			this.username.value = string.Empty;
			this.password.value = string.Empty;
			this._username = StringUtil.Decrypt(PlayerPrefs.GetString("Username"));
			this._password = StringUtil.Decrypt(PlayerPrefs.GetString("Password"));
			this.RememberMe = (PlayerPrefs.GetInt("RememberMe", 0) == 1);
			this.username.isSelected = true;
			this.username.value = this._username;
			this.password.value = this._password;
			this.rememberMe.value = this.RememberMe;
			// Every request after login is created through this factory, so it must exist before
			// the login button can be used.
			this._loginWebservicesRequestFactory = new LoginWebservicesRequestFactory();
		}

		/// <summary>
		/// The Steam logo follows Steam readiness alone. The Steam panel replaces the username
		/// panel only when no OamUsernameAccount key exists and RememberMe is off. For example, if
		/// Steam is ready and RememberMe is 1, isSteam becomes false and the username panel is
		/// shown.
		/// </summary>
		private void SteamAvailable(bool isSteam)
		{
			this.steamLogo.SetActive(isSteam);
			isSteam &= !PlayerPrefs.HasKey("OamUsernameAccount");
			isSteam &= (PlayerPrefs.GetInt("RememberMe", 0) == 0);
			this.Show(!isSteam);
			this.SteamLogin.Show(isSteam);
		}

		/// <summary>
		/// Keeps the current mode only if it matches a listed mode in width, height and refresh
		/// rate and the window is at least 800 wide. Otherwise, including when no modes are listed,
		/// it switches to windowed 1024x768. A 640-wide window therefore falls back.
		/// </summary>
		private static void ValidateScreenResolution()
		{
			Resolution[] resolutions = Screen.resolutions;
			bool resolutionSupported = false;
			for (int i = 0; i < resolutions.Length; i++)
			{
				Resolution resolution = resolutions[i];
				Resolution currentResolution = Screen.currentResolution;
				if (currentResolution.width == resolution.width && currentResolution.height == resolution.height && currentResolution.refreshRate == resolution.refreshRate && Screen.width >= 800)
				{
					resolutionSupported = true;
					break;
				}
			}
			if (!resolutionSupported)
			{
				Screen.SetResolution(1024, 768, false);
			}
		}

		public void OnSubmitPassword()
		{
			// UIInput.current is the input whose event is firing, so this is only meaningful when
			// wired to the password field's submit event.
			this.SubmitPassword(UIInput.current.value);
		}

		private void SubmitPassword(string val)
		{
			this._password = val;
		}

		public void OnSubmitUsername()
		{
			this.SubmitUsername(UIInput.current.value);
		}

		private void SubmitUsername(string val)
		{
			// Ignores edits while the loading screen is up, so the name cannot change in the
			// middle of a login.
			if (this.loadingScreen.gameObject.activeInHierarchy)
			{
				return;
			}
			this._username = val;
		}

		public void OnValueChangeRememberMe()
		{
			this.RememberMe = this.rememberMe.value;
		}

		public void OnClickRegisterButton()
		{
			Application.OpenURL("http://www.play-portal.example/register");
		}

		public void Listen<T>(T message)
		{
			// A non-string T yields null through the as cast, so only the LOGIN_REQUEST string
			// starts a login.
			if (message as string == LoginSignals.LOGIN_REQUEST)
				this.OnClickLoginButton();
		}

		public void OnClickLoginButton()
		{
			Utility.Console.Log("[****] OnClickLoginButton");
			// Runs before the guards, so the flow is reset even for clicks that are then ignored.
			User.ResetLoginFlow();
			// Ignoring clicks while loading or while an error dialog is open prevents a second
			// login chain from starting alongside the first.
			if (this.loadingScreen.gameObject.activeInHierarchy)
			{
				return;
			}
			if (this.errorDialog.isOpen)
			{
				return;
			}
			if (this.UsernamePreAuthentication())
			{
				this.PreAuthentication(new Action(this.LoginWithUsername));
			}
		}

		/// <summary>
		/// Records the request and shows the loading screen before calling next, so
		/// OnClickLoginButton's guard rejects further clicks while next runs.
		/// </summary>
		public void PreAuthentication(Action next)
		{
			this._loginFunnel.LoginRequested();
			this.ShowLoadingScreen(true);
			Utility.Console.Log("[****] Login controller notified of pre authentication");
			next();
		}

		public void ShowLoadingScreen(bool isActive)
		{
			this.loadingScreen.gameObject.SetActive(isActive);
		}

		public void Show(bool enabled)
		{
			if (this.Panel != null)
			{
				this.Panel.enabled = enabled;
				this.Panel.gameObject.SetActive(enabled);
				// The Steam button is removed at most once. _steamLoginShowing starts true and is
				// cleared here, so the dark panel shrinks by 36 only on the first call made
				// without Steam.
				if (!Login.SteamLoginEnabled || !SteamService.GetInstance().IsReady())
				{
					if (this._steamLoginShowing)
					{
						this.PanelDark.GetComponent<UISprite>().height -= 36;
						this.LoginWithSteam.enabled = false;
						this.LoginWithSteam.gameObject.SetActive(false);
						this._steamLoginShowing = false;
					}
				}
			}
		}

		public void OnSwapToSteamLoginClicked()
		{
			this.Show(false);
			this.SteamLogin.Show(true);
		}

		public void OnClickRecoverPassword()
		{
			Application.OpenURL("http://www.play-portal.example/password-reset");
		}

		public void OnLoginSuccess(Dictionary<string, object> data)
		{
			this.HandleOnLoginSuccess(data, false);
		}

		public void OnSteamLoginSuccess(Dictionary<string, object> data)
		{
			this.HandleOnLoginSuccess(data, true);
		}

		/// <summary>
		/// data must hold Username, Token, Developer, OutfitCosmeticIdData and Color. A missing key
		/// throws KeyNotFoundException, and the Developer cast throws unless the value is a boxed
		/// bool.
		/// </summary>
		private void HandleOnLoginSuccess(Dictionary<string, object> data, bool isSteamLogin)
		{
			this._steamLogin = isSteamLogin;
			this._username = (data["Username"] as string);
			string token = data["Token"] as string;
			bool developer = (bool)data["Developer"];
			List<object> outfitCosmeticIdData = data["OutfitCosmeticIdData"] as List<object>;
			string color = data["Color"] as string;
			User.Initialize(this._username, color, token, developer, outfitCosmeticIdData);
			this.ChangeLoginState("#StringLoggingIn");
			this._loginFunnel.Authenticated();
			this.ShowLoadingScreen(true);
			// With RememberMe on, only the flag and the encrypted username are kept. The Password
			// key is deleted on every path.
			if (this.RememberMe)
			{
				PlayerPrefs.SetInt("RememberMe", 1);
				PlayerPrefs.SetString("Username", StringUtil.Encrypt(this._username));
				if (this._steamLogin)
				{
					PlayerPrefs.DeleteKey("Password");
				}
				else
				{
					PlayerPrefs.DeleteKey("Password");
				}
			}
			else
			{
				PlayerPrefs.SetInt("RememberMe", 0);
				PlayerPrefs.DeleteKey("Password");
			}
			Utility.Console.Log("Email verified with the username " + this._username);
			this.ChangeLoginState("#ConnectingServer");
			// The chain continues only after anti-cheat reports ready. On failure, it hides the
			// loading screen and leaves the error for Update to show.
			EasyAntiCheatClient.WaitForReady(delegate()
			{
				this._loginFunnel.AntiCheatConnected();
				this.OnEACConnected();
			}, delegate(string status)
			{
				this.ShowLoadingScreen(false);
				this._errorMessage = "#ServerGenericError " + status;
			});
		}

		public void OnLoginError(Exception e)
		{
			EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuClosed));
			// The exception's message and stack trace go to Update, which shows the message and
			// passes both to LogLoginError.
			this._errorMessage = e.Message;
			this._stackTrace = e.StackTrace;
		}

		private IEnumerator LoadConfigDataAndContinueExecution(Action next)
		{
			// The load callback sets _errorLogReady, which lets LogLoginError forward to
			// ErrorLogger; next runs only after the load has finished.
			yield return CoroutineUtility.Load(delegate()
			{
				this._errorLogReady = true;
			}, null);
			next();
			yield break;
		}

		/// <summary>
		/// state is a string-table key, not display text.
		/// </summary>
		private void ChangeLoginState(string state)
		{
			this.loadingScreen.text = StringTableBase<StringTable>.Instance.GetString(state);
		}

		/// <summary>
		/// Checks the UI fields rather than the stored fields, username first. For example, user
		/// "a" with an empty password sets #ErrorPasswordEmpty and returns false. Both values are
		/// copied into the fields only when both are filled.
		/// </summary>
		private bool UsernamePreAuthentication()
		{
			if (this.username.value == string.Empty)
			{
				this._errorMessage = StringTableBase<StringTable>.Instance.GetString("#ErrorUsernameEmpty");
				return false;
			}
			if (this.password.value == string.Empty)
			{
				this._errorMessage = StringTableBase<StringTable>.Instance.GetString("#ErrorPasswordEmpty");
				return false;
			}
			this.SubmitUsername(this.username.value);
			this.SubmitPassword(this.password.value);
			return true;
		}

		private void LoginWithUsername()
		{
			this.ChangeLoginState("#StringAuthentication");
			this.ShowLoadingScreen(true);
			RoboAuthService.Authenticate(this._username, this._password, delegate(Dictionary<string, object> a)
			{
				// When Steam is ready and enabled, a successful credential check is followed by
				// linking the account to Steam before OnLoginSuccess. A linking failure goes to
				// OnLoginError.
				if (SteamService.GetInstance().IsReady() && Login.SteamLoginEnabled)
				{
					this.SteamLogin.LinkWithSteam(this._username, this._password, delegate()
					{
						this.OnLoginSuccess(a);
					}, new Action<Exception>(this.OnLoginError));
				}
				else
				{
					this.OnLoginSuccess(a);
				}
			}, new Action<Exception>(this.OnLoginError));
		}

		private void OnEACConnected()
		{
			this.ChangeLoginState("#StringAuthenticatingServer");
			byte[] userToken = EasyAntiCheatClient.GetUserToken();
			// Uses the factory's byte[] relation for EacValidationRequest to send the anti-cheat
			// user token to the server.
			EacValidationRequest service = this._loginWebservicesRequestFactory.Create<EacValidationRequest, byte[]>(userToken);
			service.SetAnswer(new ServiceAnswer(new Action(this.OnEACValidationRequestSuccessful), new Action<ServiceBehaviour>(this.OnServiceError)));
			service.Execute();
		}

		private void OnEACValidationRequestSuccessful()
		{
			this._loginFunnel.AntiCheatValidated();
			Utility.Console.Log("[****] Easy anti cheat connection successful");
			this.OnEACValidated();
		}

		private void OnEACValidated()
		{
			this.ChangeLoginState("#StringCheckingVersion");
			CheckGameVersion.instance.CheckLatestBuild(this._loginWebservicesRequestFactory, delegate(int buildNo, NamedCount checkVersionData)
			{
				this._loginFunnel.VersionValid();
				Utility.Console.Log("[****] Valid game version");
				BuildVersionTracker.Initialize(checkVersionData);
				this.OnClientVersionVerified(buildNo);
			});
		}

		private void OnClientVersionVerified(int buildNo)
		{
			EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuOpen));
			this.ChangeLoginState("#StringLoading");
			this._loginFunnel.VersionVerified();
			MaintenanceModeRequest maintenanceRequest = this._loginWebservicesRequestFactory.Create<MaintenanceModeRequest>();
			maintenanceRequest.SetAnswer(new ServiceAnswer<PlayerStatus>(new Action<PlayerStatus>(this.HandleMaintenanceModeRequestComplete), new Action<ServiceBehaviour>(this.OnServiceError)));
			maintenanceRequest.Execute();
		}

		/// <summary>
		/// An active player status stops the chain and shows its text as the error.
		/// </summary>
		private void HandleMaintenanceModeRequestComplete(PlayerStatus data)
		{
			if (data.IsActive())
			{
				this._errorMessage = data.GetStatusText();
				return;
			}
			// Server time and review id requests only carry error handlers, and their results are
			// not read here. The parallel collection's onComplete moves on once both finish.
			ServerTimeRequest serverTimeRequest = this._loginWebservicesRequestFactory.Create<ServerTimeRequest>();
			serverTimeRequest.SetAnswer(new ServiceAnswer<DateTime>(new Action<ServiceBehaviour>(this.OnServiceError)));
			ReviewIdRequest reviewIdRequest = this._loginWebservicesRequestFactory.Create<ReviewIdRequest>();
			reviewIdRequest.SetAnswer(new ServiceAnswer<TimedSample>(new Action<ServiceBehaviour>(this.OnServiceError)));
			ParallelTaskCollection parallelTaskCollection = new ParallelTaskCollection();
			parallelTaskCollection.Add(serverTimeRequest);
			parallelTaskCollection.Add(reviewIdRequest);
			parallelTaskCollection.onComplete += new Action(this.CheckTutorialScreenShouldBeShown);
			TaskRunner.Instance.Run(parallelTaskCollection);
			this.ShowLoadingScreen(true);
		}

		/// <summary>
		/// Hides the loading screen while the email prompt may be visible;
		/// OnTutorialStartDialogStageCompleted resumes the chain afterwards.
		/// </summary>
		private void CheckTutorialScreenShouldBeShown()
		{
			this.ShowLoadingScreen(false);
			this.EmailCapture.PromptForEmailCaptureIfRequired(User.Instance(), new Action(this.OnTutorialStartDialogStageCompleted));
		}

		/// <summary>
		/// Waits for the tutorial controller's data and continues only if no error was recorded
		/// meanwhile. Both the tutorial dialog and the email prompt lead to
		/// OnTutorialStartDialogStageCompleted.
		/// </summary>
		private IEnumerator LoadInitialTutorialControllerData()
		{
			yield return this.startTutorialController.RequestData(new Action<ServiceBehaviour>(this.OnServiceError));
			if (this._errorMessage == string.Empty)
			{
				this.ShowLoadingScreen(false);
				if (this.startTutorialController.ShouldShowStartTutorialDialog())
				{
					this.startTutorialController.ShowTutorialStartDialog(new Action(this.OnTutorialStartDialogStageCompleted));
				}
				else
				{
					this.EmailCapture.PromptForEmailCaptureIfRequired(User.Instance(), new Action(this.OnTutorialStartDialogStageCompleted));
				}
			}
			yield break;
		}

		/// <summary>
		/// The quality level request and user validation are started back to back, and neither
		/// waits for the other.
		/// </summary>
		private void OnTutorialStartDialogStageCompleted()
		{
			this.ShowLoadingScreen(true);
			this.ChangeLoginState("#Loading_Server_Config");
			this._loginFunnel.ServerConfigRequested();
			QualityLevelRequest qualityLevelRequest = this._loginWebservicesRequestFactory.Create<QualityLevelRequest>();
			qualityLevelRequest.SetAnswer(new ServiceAnswer<QualityLevelResponse>(new Action<QualityLevelResponse>(this.OnLoadQualityLevelDataComplete)));
			qualityLevelRequest.Execute();
			this.ValidateUser();
		}

		/// <summary>
		/// Forwards to ErrorLogger only once config loading has completed. It also stops the final
		/// loading routine if ValidatePlayerLevel already started it.
		/// </summary>
		private void LogLoginError(string type, string message, string description = null)
		{
			if (this._errorLogReady)
			{
				ErrorLogger.Log(type, message, description, null);
			}
			if (this._loadingRoutine != null)
			{
				this._loadingRoutine.Stop();
			}
		}

		private void OnServiceError(ServiceBehaviour behaviour)
		{
			string errorMessage;
			// A thrown exception's message takes precedence over the response's error body.
			if (behaviour.exceptionThrown != null)
			{
				errorMessage = behaviour.exceptionThrown.Message;
			}
			else
			{
				errorMessage = behaviour.errorBody;
			}
			this._errorMessage = errorMessage;
		}

		private void OnLoadQualityLevelDataComplete(QualityLevelResponse data)
		{
			new AutoQualityChooser().CalculateQualityLevels(data.BenchmarkGraphicsData, data.BenchmarkLowMetric);
		}

		private void OnValidateUserSuccessful(ValidateUserResponse data)
		{
			this._loginFunnel.UserValidated();
			Utility.Console.Log("[****] Valid user");
			UserDataStore.SetFirstEntry(data.FirstEntry);
			UserDataStore.SetThirdEntry(data.ThirdEntry);
			UserDataStore.SetFifthEntry(data.FifthEntry);
			UserDataStore.SetSixthEntry(data.SixthEntry);
			UserDataStore.SetSecondEntry(data.SecondEntry);
			UserDataStore.SetFourthEntry(data.FourthEntry);
			// Builds the build label shown for the user. For example, embedded version 1234 in A/B
			// group "B" gives "1234 [B]", and -1 gives "Unknown" or "Unknown [B]".
			int embeddedVersion = CheckGameVersion.EmbeddedVersion();
			string buildNo;
			if (embeddedVersion == -1)
			{
				buildNo = "Unknown";
			}
			else
			{
				buildNo = Convert.ToString(embeddedVersion);
			}
			string buildNoWithVip;
			if (ABTest.AbGroupName == null)
			{
				buildNoWithVip = buildNo;
			}
			else
			{
				buildNoWithVip = string.Format("{0} [{1}]", buildNo, ABTest.AbGroupName);
			}
			User.SetUserBuildNo(buildNoWithVip);
			AnalyticsEvents.LogRaw(buildNoWithVip, this._username);
			AnalyticsEvents.SetAnalyticsEnabled(data.AnalyticsEnabled);
			Utility.Console.Log("[****] LOGIN SUCCESSFUL");
			this.loadingScreen.text = StringTableBase<StringTable>.Instance.GetString("#StringLoadingScene");
			// Remaining chain: player setup, then email capture, then player level, each starting
			// only from the previous one's success callback.
			PlayerSetupRequest playerSetupRequest = this._loginWebservicesRequestFactory.Create<PlayerSetupRequest>();
			playerSetupRequest.SetAnswer(new ServiceAnswer(delegate
			{
				this._loginFunnel.PlayerSetUp();
				Utility.Console.Log("[****] Request App Config Data Complete");
				this.ValidateEmailCapture();
			}, delegate(ServiceBehaviour x)
			{
				this._errorMessage = "[****] Request App Config Data Error: " + x.errorBody;
			}));
			playerSetupRequest.Execute();
		}

		private void ValidateEmailCapture()
		{
			Utility.Console.Log("[****] ValidateEmailCapture ");
			EmailCaptureRequest emailCaptureRequest = this._loginWebservicesRequestFactory.Create<EmailCaptureRequest>();
			emailCaptureRequest.SetAnswer(new ServiceAnswer(delegate
			{
				Utility.Console.Log("[****] Request email capture Complete");
				this.ValidatePlayerLevel();
			}, new Action<ServiceBehaviour>(this.OnServiceError)));
			emailCaptureRequest.Execute();
		}

		private void ValidatePlayerLevel()
		{
			Utility.Console.Log("[****] ValidatePlayerLevel");
			PlayerLevelRequest playerLevelRequest = this._loginWebservicesRequestFactory.Create<PlayerLevelRequest>();
			playerLevelRequest.SetAnswer(new ServiceAnswer(delegate
			{
				Utility.Console.Log("[****] Request player level Complete");
				this._loginFunnel.PlayerLevelValidated();
				// Last step of the chain; the routine is kept so LogLoginError can stop it if an
				// error arrives afterwards.
				this._loadingRoutine = LoadingRoutineFactory.WaitForSceneLoadThenDeactivateLoadingIconAfterDuration(false, this.loadingScreen);
			}, new Action<ServiceBehaviour>(this.OnServiceError)));
			playerLevelRequest.Execute();
		}

		private void ValidateUser()
		{
			Utility.Console.Log("[****] Validate User");
			ValidateUserRequest validateUserRequest = this._loginWebservicesRequestFactory.Create<ValidateUserRequest>();
			validateUserRequest.SetAnswer(new ServiceAnswer<ValidateUserResponse>(new Action<ValidateUserResponse>(this.OnValidateUserSuccessful), new Action<ServiceBehaviour>(this.OnServiceError)));
			validateUserRequest.Execute();
		}

		private void Update()
		{
			// GetKey is true on every frame the key is held, so Enable is called repeatedly while
			// Escape stays down.
			if (Input.GetKey(KeyCode.Escape))
			{
				if (!this.loadingScreen.gameObject.activeInHierarchy)
				{
					this._pauseMenu.Enable();
				}
			}
			if (!(this._errorMessage != string.Empty))
			{
				return;
			}
			try
			{
				Utility.Console.LogError("[****] Login_Login error: " + this._errorMessage, true);
				this.LogLoginError("LoginWebservicesRequestError", this._errorMessage, this._stackTrace);
				TaskRunner.Instance.StopDefaultSchedulerTasks();
				// The player must quit when the error was flagged as fatal or its text contains
				// any of the listed error codes.
				bool quitGame = this._errorMustQuit || this._errorMessage.Contains(EacErrorCodes.CODE_ERROR) || this._errorMessage.Contains(UnmanagedPhotonErrorException.CODE_ERROR) || this._errorMessage.Contains(AccountErrorCodes.CODE_ERROR) || this._errorMessage.Contains(PhotonErrorCodes.CODE_ERROR) || this._errorMessage.Contains(UnrecoverableWebServicesException.CODE_ERROR) || this._errorMessage.Contains(QuitDueToMaintenanceException.CODE_ERROR) || this._errorMessage.Contains(PhotonConnectionException.CODE_ERROR);
				this.ShowLoadingScreen(false);
				// Unverified accounts get their own dialog instead of the generic error box.
				if (this._errorMessage.Contains("#AccountNotVerified"))
				{
					this.accountUnverifiedDialog.Show(delegate()
					{
						this.enabled = true;
					});
				}
				else
				{
					string header = StringTableBase<StringTable>.Instance.GetString("#Error");
					string message = (!(this._errorMessage == string.Empty)) ? this._errorMessage : StringTableBase<StringTable>.Instance.GetString("#ServerGenericError");
					string primaryButtonLabel;
					if (quitGame)
					{
						primaryButtonLabel = StringTableBase<StringTable>.Instance.GetString("#QuitButton");
					}
					else
					{
						primaryButtonLabel = StringTableBase<StringTable>.Instance.GetString("#Settings_Option_Confirm");
					}
					// Both button paths re-enable this component, so the next pending error can be
					// shown.
					ConfirmationDialogData content = new ConfirmationDialogData(header, message, primaryButtonLabel, delegate()
					{
						this.enabled = true;
						if (quitGame)
						{
							Application.Quit();
						}
						else
						{
							this.errorDialog.Close();
						}
					});
					this.errorDialog.Open(content);
				}
				// Clearing the message and disabling the component stops Update until a dialog
				// callback sets enabled again; errors recorded meanwhile wait in _errorMessage.
				this._errorMessage = string.Empty;
				base.enabled = false;
			}
			catch (Exception ex)
			{
				// If the failure happened before the message was cleared, the same error is
				// handled again on the next frame.
				Utility.Console.LogError("[EXCEPTION] " + ex.Message, true);
				this.LogLoginError("[EXCEPTION] ", ex.Message, ex.StackTrace);
			}
		}

		public UIInput username;

		public UIInput password;

		public UIToggle rememberMe;

		public GenericErrorDialogue errorDialog;

		public GenericLoadingScreen loadingScreen;

		public GameObject steamLogo;

		public UIPanel Panel;

		public SteamLogin SteamLogin;

		public EmailCapture EmailCapture;

		public TutorialStartController startTutorialController;

		public UISprite PanelDark;

		public UIButton LoginWithSteam;

		public AccountUnverifiedDialog accountUnverifiedDialog;

		public UILabel version;

		/// <summary>
		/// Read from PlayerPrefs in Start, updated by the toggle, and used at login success to
		/// decide what is persisted.
		/// </summary>
		public bool RememberMe;

		/// <summary>
		/// Static, so it is shared by every instance; Steam login also requires SteamService to be
		/// ready.
		/// </summary>
		public static bool SteamLoginEnabled = true;

		private string _username;

		private string _password;

		/// <summary>
		/// Empty means no pending error; any other value is shown by the next Update.
		/// </summary>
		private string _errorMessage = string.Empty;

		private string _stackTrace = string.Empty;

		private bool _errorMustQuit;

		/// <summary>
		/// Set once CoroutineUtility.Load completes; LogLoginError skips ErrorLogger until then.
		/// </summary>
		private bool _errorLogReady;

		private bool _steamLogin;

		/// <summary>
		/// Starts true so the first Show call made without Steam hides the Steam button and shrinks
		/// the panel.
		/// </summary>
		private bool _steamLoginShowing = true;

		private ITaskRoutine _loadingRoutine;

		/// <summary>
		/// Notified as each login stage is reached, from opening the screen to validating the
		/// player level.
		/// </summary>
		private ActionRouter _loginFunnel;

		private LoginWebservicesRequestFactory _loginWebservicesRequestFactory;

		private SetupSplashScreenPauseMenu _pauseMenu;
	}
}
