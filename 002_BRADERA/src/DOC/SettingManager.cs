/*
 * Reads the preferences once at construction, keeps them in memory for the rest of the program,
 * and writes them back when Save is called. Loading walks the XML once with a forward-only reader
 * and matches each element by its name alone, ignoring which group it sits in. It then restores
 * the fonts from their binary files in a finally block, so fonts load even when the XML cannot.
 * Saving runs on a thread-pool thread through a delegate's BeginInvoke and returns at once.
 * Failures while reading, writing or raising change events are caught within the class, so a bad
 * file leaves defaults for whatever was not yet read.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using BRADERA.GUI;

namespace BRADERA.DOC
{
	/// <summary>
	/// Holds every user preference in fields with defaults. Most setters raise a no-argument event
	/// when the value changes. Everything persists to Option\BelremexSetting.xml plus one binary file
	/// per font, both under the application's startup folder.
	/// </summary>
	public class SettingManager
	{	
		/// <summary>
		/// Readonly and never written by AllSave, so the settings file carries no version of its
		/// own.
		/// </summary>
		public readonly string Version = "2.2.1";
		/// <summary>
		/// Exposed as ActiveIntervalTime. Neither this nor downloadBufferSize is written by
		/// AllSave, so both return to these defaults on every start.
		/// </summary>
		private int alwaysActiveInterval = 5;
		private int downloadBufferSize = 1024;

		#region User settings
		private string nickName = "unnamed";
		/// <summary>
		/// Persisted as the ICON element and parsed with Convert.ToInt32, so a non-numeric value
		/// there ends the XML load at that point.
		/// </summary>
		private int userIcon = 3210;
		/// <summary>
		/// Only changed through IconViewCount, whose setter turns zero or negative values into 10.
		/// Loading also goes through that setter, so a bad stored count gets the same fallback.
		/// </summary>
		private int iconViewCount = 10;
		private bool alwaysActive = false;
		#endregion

		#region Chat settings
		/// <summary>
		/// Backs WriteUserStateCheck, although the XML element is named UserLoginOut after this
		/// field.
		/// </summary>
		bool userLoginOut  = false;
		bool chatTime  = false;
		bool refusePC  = false;
		bool saveChatLog  = false;
		bool savePMLogCheck  = false;

		bool refusePM  = false;
		bool autoReplyPM  = false;
		/// <summary>
		/// Default auto-reply text. It is replaced by the AutoReplyMsg element on load, and AllSave
		/// writes it back under that element name.
		/// </summary>
		string autoReplyPMMsg = "メッセージありがとうございます。ただいま席を離れています。";
		#endregion

		#region File settings
		/// <summary>
		/// The relative defaults apply only until a load. An empty stored folder is then replaced
		/// with an absolute path under Application.StartupPath, not with these relative strings.
		/// </summary>
		private string downFolder = ".\\DownLoads";
		private string favoriteFolder = ".\\お気に入り";

		/// <summary>
		/// Paired with parallelQue. The QueCheck and ParallelQueCheck setters clear the other flag
		/// when one is switched on, but loading assigns both fields directly.
		/// </summary>
		bool que = false;
		bool parallelQue = false;
		bool downQuantityCheck = false;
		bool upQuantityCheck = false;
		bool downSpeedCheck = false;
		bool upSpeedCheck = false;
		bool retrySpeedCheck = false;

		/// <summary>
		/// The quantity and speed setters check no range, so zero or negative values are stored and
		/// persisted as given.
		/// </summary>
		private int downQuantity = 1;
		private int upQuantity = 1;
		private int downSpeed = 1;
		private int upSpeed = 1;
		/// <summary>
		/// Backs RetrySpan, and loginRetry below backs RetryCount. The XML names them RetrySpeed
		/// and LoginRetry.
		/// </summary>
		private int retrySpeed = 30;
		private int loginRetry = 30;
		bool fileListDeleteCheck = false;
		bool autoStartCheck = true;
		private string logFolder = ".\\Log";

		#endregion
		
		#region Colors and fonts
		/// <summary>
		/// Colors are stored as signed ARGB integers so that XmlConvert can write them as plain
		/// numbers. For example, Color.White.ToArgb() is 0xFFFFFFFF, which as an int is -1, and
		/// Color.Black is -16777216. Color.FromArgb turns them back into colors.
		/// </summary>
		private int chatFontColor = Color.Black.ToArgb();
		private int chatBackColor = Color.White.ToArgb();
		private int userListBackColor = Color.White.ToArgb();

		/// <summary>
		/// Field names and property names differ here. adminActiveColor is exposed as
		/// HeadAdminActiveColor, canKickActiveColor as AdminActiveColor and guestActiveColor as
		/// UserActiveColor, while the XML elements follow the field names.
		/// </summary>
		private int adminActiveColor = Color.Blue.ToArgb();
		private int adminIdleColor = Color.LightBlue.ToArgb();
		private int canKickActiveColor = Color.Red.ToArgb();
		private int canKickIdleColor = Color.LightPink.ToArgb();
		private int guestActiveColor = Color.Black.ToArgb();
		private int guestIdleColor = Color.Gray.ToArgb();

		private int pmFontColor = Color.Black.ToArgb();
		private int pmBackColor = Color.White.ToArgb();
		private int chatUserColor = Color.Blue.ToArgb();
		private int newsFontColor = Color.Black.ToArgb();
		private int newsBackColor = Color.White.ToArgb();
		private int fileFontColor = Color.Black.ToArgb();
		private int fileBackColor = Color.White.ToArgb();
		private int trackerFontColor = Color.Black.ToArgb();
		private int trackerBackColor = Color.White.ToArgb();

		/// <summary>
		/// Each font field gets its own instance, sized in pixels rather than points.
		/// DeserializeFont replaces each one whose .bin file loads, and the setters swap the
		/// reference without touching the old instance.
		/// </summary>
		private Font chatFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		private Font userListFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		private Font msgFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		private Font newsFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		private Font fileFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		private Font trackerFont = new Font("MS UI Gothic",9.0f,FontStyle.Regular,GraphicsUnit.Pixel,128);
		/// <summary>
		/// Like the color fields below it, this is exposed through a plain property that raises no
		/// change event.
		/// </summary>
		private int chatTimeColor = Color.Gray.ToArgb();
		private int chatOptionColor = Color.Black.ToArgb();

		private int userLoginColor = Color.Gray.ToArgb();
		private int userLogOutColor = Color.Gray.ToArgb();
		private int userNameChangeColor = Color.Gray.ToArgb();
		#endregion

		#region Sound settings
		/// <summary>
		/// The sound and flash flags have plain get/set properties with no events, so consumers
		/// must re-read them when they need the current value.
		/// </summary>
		bool playSoundCheck = false;
		bool chatSoundCheck = false;
		/// <summary>
		/// Declared internal, so other code in the assembly can set it directly as well as through
		/// TransferCompSoundCheck. Either route bypasses nothing, because the property raises no
		/// event.
		/// </summary>
		internal bool transferCompSoundCheck = false;
		bool pMSoundCheck = false;
		bool loginSoundCheck = false;
		bool logOutSoundCheck = false;
		bool newsPostSoundCheck = false;
		bool pCInviteSoundCheck = false;

		bool flashBarCheck = false;
		bool onChatFlashCheck = false;
		bool onMsgFlashCheck = false;
		bool onUserLoginFlashCheck = false;
		bool onUserLogOutFlashCheck = false;
		bool onNewsPostFlashCheck = false;
		internal bool pCInviteFlashCheck = false;
		bool autoResumeCheck = false;
		/// <summary>
		/// Persisted as OnLoginSoundCheck. Together with playSoundCheck it decides playloginsound
		/// once, in the constructor.
		/// </summary>
		bool OnloginSoundCheck = false;

		/// <summary>
		/// Never written to the XML. It is derived in the constructor, and later changes only
		/// happen through PlayLoginSound.
		/// </summary>
		bool playloginsound = false;
		#endregion

		#region Other settings
		bool logoutDialogCheck = false;
		bool fileOverrideCheck = false;
		bool fileListSingletonCheck = false;
		bool iENewWindowCheck = false;
		/// <summary>
		/// Unlike downloadBufferSize, this buffer size is persisted, under
		/// OtherSetting/UploadBufferSize.
		/// </summary>
		private int uploadBufferSize = 1024;
		bool autoReloadCheck = false;
		bool kickBANDialogCheck = false;
		bool threadExpandAllCheck = false;
		bool showInTaskBarCheck = false;
		bool flashTaskTimerCheck = false;
		private int tNewsQouteColor = Color.Gray.ToArgb();
		bool pMChatCheck = false;
		bool froatThreadNewsCheck = false;
		bool fileListSaveCheck = false;
		bool autoReConnectCheck = false;
		bool oDUserListEnableCheck = false;
		/// <summary>
		/// Replaced by BELREMEXDownloadURI when the file has it. The property below has no setter, so
		/// loading is the only way to change it.
		/// </summary>
		private string BELREMEX_URI = "http://www.downloads.example/DownLoad.htm";
		bool newBelremexStartUpCheck = false;
		bool newBelremexTimerCheck = false;
		/// <summary>
		/// Interval in minutes. RawCheckTime exposes it as stored, and KeywordCheckTime converts it
		/// to milliseconds.
		/// </summary>
		private decimal checkTime = 60;
		bool keywordCheck = false;
		/// <summary>
		/// Stays null until a Count element is read or SAItems is assigned. AllSave writes the
		/// SAListItems group only when this is non-null and non-empty.
		/// </summary>
		BRADERA.GUI.SAListItem[] saItems;

		bool pmNoActiveWindowCheck = false;
		/// <summary>
		/// Written with ToString and read back with Convert.ToSByte, so a stored value outside
		/// -128..127 throws and ends the XML load there.
		/// </summary>
		private sbyte newsBtnOpe = 2;
		#endregion

		/// <summary>
		/// Static, so loading the Encoding element into any instance changes the value for the
		/// whole process.
		/// </summary>
		static public string EncodeName = "Shift_JIS";

		/// <summary>
		/// Matches SaveSetting, so Save can start it asynchronously with BeginInvoke.
		/// </summary>
		private delegate void SaveSettingDelegate();
		internal delegate void SettingChangeEvent();

		#region Change notifications
		/// <summary>
		/// Each setter invokes its event without a null check. With no subscriber the call throws,
		/// and the setter's catch absorbs that, so a value change never fails because nobody is
		/// listening.
		/// </summary>
		internal event SettingChangeEvent OnNickNameChange;
		internal event SettingChangeEvent OnIconChange;
		internal event SettingChangeEvent OnUserLoginOut;
		internal event SettingChangeEvent OnChatTime;
		internal event SettingChangeEvent OnRefusePC;
		internal event SettingChangeEvent OnSaveChatLog;
		internal event SettingChangeEvent OnRefusePM;
		internal event SettingChangeEvent OnAutoReplyPM;
		internal event SettingChangeEvent OnDownFolder;
		internal event SettingChangeEvent OnFavoriteFolder;
		internal event SettingChangeEvent OnQue;
		internal event SettingChangeEvent OnParallelQue;
		internal event SettingChangeEvent OnDownQuantityCheck;
		internal event SettingChangeEvent OnDownQuantity;
		internal event SettingChangeEvent OnUPQuantityCheck;
		internal event SettingChangeEvent OnUPQuantity;
		internal event SettingChangeEvent OnDownSpeedCheck;
		internal event SettingChangeEvent OnDownSpeed;
		internal event SettingChangeEvent OnUpSpeedCheck;
		internal event SettingChangeEvent OnUpSpeed;
		internal event SettingChangeEvent OnRetrySpeedCheck;
		internal event SettingChangeEvent OnRetrySpeed;
		internal event SettingChangeEvent OnLoginRetry;
		internal event SettingChangeEvent OnChatFontColor;
		internal event SettingChangeEvent OnChatBackColor;
		internal event SettingChangeEvent OnUserListBackColor;
		internal event SettingChangeEvent OnPMFontColor;
		internal event SettingChangeEvent OnPMBackColor;
		internal event SettingChangeEvent OnChatUserColor;
		internal event SettingChangeEvent OnChatFont;
		internal event SettingChangeEvent OnUserListFont;
		internal event SettingChangeEvent OnMsgFont;
		internal event SettingChangeEvent OnAutoReplyPMMsg;
		internal event SettingChangeEvent OnAlwaysActive;
		internal event SettingChangeEvent OnAutoStartCheck;
		internal event SettingChangeEvent OnFileFont;
		internal event SettingChangeEvent OnNewsFont;
		internal event SettingChangeEvent OnTrackerFont;
		internal event SettingChangeEvent OnNewsFontColor;
		internal event SettingChangeEvent OnNewsBackColor;
		internal event SettingChangeEvent OnFileFontColor;
		internal event SettingChangeEvent OnFileBackColor;
		internal event SettingChangeEvent OnTrackerFontColor;
		internal event SettingChangeEvent OnTrackerBackColor;
		internal event SettingChangeEvent OnUpdatingCheck;
		internal event SettingChangeEvent OnShowInTasBarCheck;
		#endregion

		#region Properties
		/// <summary>
		/// A plain pass-through that is neither persisted nor announced.
		/// </summary>
		public int ActiveIntervalTime
		{
			get{return alwaysActiveInterval;}
			set{alwaysActiveInterval = value;}
		}
		public int DownloadBufferSize
		{
			get{return downloadBufferSize;}
			set{downloadBufferSize = value;}
		}
		public string NickName
		{
			get{return nickName;}
			set
			{	
				// String != compares contents, so assigning an equal string raises nothing. A
				// changed value is stored before the event fires, so handlers already see the new
				// name. Any exception from a handler, or from a missing one, is swallowed.
				if (nickName != value)
				{		
					nickName = value; 	
					try
					{
						OnNickNameChange();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int UserIcon
		{
			get{return userIcon;}
			set
			{
				if (userIcon != value)
				{
					userIcon = value;	
					try
					{
						OnIconChange();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		internal int IconViewCount
		{
			get{return iconViewCount;}
			set
			{
				// For example, 0 or -5 becomes 10, while 3 is kept. AllLoad assigns through this
				// setter, so a bad stored count gets the same correction.
				if (value <= 0) iconViewCount = 10;
				else iconViewCount = value;
			}
		}
		public bool AlwaysActiveCheck
		{
			get{return alwaysActive;}
			set
			{	
				if (alwaysActive != value)
				{		
					alwaysActive = value; 	
					try
					{
						OnAlwaysActive();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// The property name differs from its field and its XML element, which are both named
		/// userLoginOut/UserLoginOut. The event raised is OnUserLoginOut.
		/// </summary>
		public bool WriteUserStateCheck
		{
			get{return userLoginOut;}
			set
			{	
				if (userLoginOut != value)
				{		
					userLoginOut = value; 
					try
					{
						OnUserLoginOut();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool ChatTimeCheck
		{
			get{return chatTime;}
			set
			{	
				if (chatTime != value)
				{		
					chatTime = value; 
					try
					{
						OnChatTime();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool RefusePCCheck
		{
			get{return refusePC;}
			set
			{	
				if (refusePC != value)
				{		
					refusePC = value;
					try
					{
						OnRefusePC();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool SaveChatLogCheck
		{
			get{return saveChatLog;}
			set
			{	
				if (saveChatLog != value)
				{		
					saveChatLog = value; 
					try
					{
						OnSaveChatLog();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// Plain property with no change event, unlike the neighbouring chat flags.
		/// </summary>
		public bool SavePMLogCheck
		{
			get{return savePMLogCheck;}
			set{savePMLogCheck = value;}
		}
		public bool RefusePMCheck
		{
			get{return refusePM;}
			set
			{	
				if (refusePM != value)
				{		
					refusePM = value; 
					try
					{
						OnRefusePM();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool AutoReplyPMCheck
		{
			get{return autoReplyPM;}
			set
			{	
				if (autoReplyPM != value)
				{		
					autoReplyPM = value;
					try
					{
						OnAutoReplyPM();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public string AutoReplyPMMsg
		{
			get{return autoReplyPMMsg;}
			set
			{	
				if (autoReplyPMMsg != value)
				{		
					autoReplyPMMsg = value; 
					try
					{
						OnAutoReplyPMMsg();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public string DownloadFolder
		{
			// Returns ".\\" when the stored value is exactly the empty string. null and whitespace
			// pass through unchanged, and the setter stores whatever it is given.
			get{return CheckFolderPathData(downFolder);}
			set
			{	
				if (downFolder != value)
				{		
					downFolder = value; 
					try
					{
						OnDownFolder();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public string FavoriteFolder
		{
			get{return CheckFolderPathData(favoriteFolder);}
			set
			{	
				if (favoriteFolder != value)
				{		
					favoriteFolder = value;
					try
					{
						OnFavoriteFolder();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool QueCheck
		{
			get{return que;}
			set
			{	
				// Switching off only clears que. It raises no event and leaves parallelQue as it
				// is, so both flags can end up false.
				if (value == false)
				{
					que = value;
					return;
				}
				// Example: with que false and parallelQue true, setting true clears parallelQue,
				// sets que and raises only OnQue. OnParallelQue is not raised for the flag it just
				// cleared.
				if (que != value)
				{		
					// value is always true at this point, so this always assigns false to
					// parallelQue.
					parallelQue = value==false? true:false;
					que = value; 
					try
					{
						OnQue();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool ParallelQueCheck
		{
			get{return parallelQue;}
			set
			{	
				// Mirror of QueCheck: switching off clears only parallelQue, silently.
				if (value == false)
				{
					parallelQue = value;
					return;
				}
				if (parallelQue != value)
				{		
					// value is true here, so que is always cleared when parallel queueing is
					// switched on.
					que = value==false? true:false;
					parallelQue = value; 
					try
					{
						OnParallelQue();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool DownQuantityCheck
		{
			get{return downQuantityCheck;}
			set
			{	
				if (downQuantityCheck != value)
				{		
					downQuantityCheck = value; 
					try
					{
						OnDownQuantityCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// Same compare-then-notify pattern as NickName. The count is stored as given, with no
		/// lower or upper bound.
		/// </summary>
		public int DownQuantity
		{
			get{return downQuantity;}
			set
			{	
				if (downQuantity != value)
				{		
					downQuantity = value; 
					try
					{
						OnDownQuantity();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool UPQuantityCheck
		{
			get{return upQuantityCheck;}
			set
			{	
				if (upQuantityCheck != value)
				{		
					upQuantityCheck = value; 
					try
					{
						OnUPQuantityCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int UPQuantity
		{
			get{return upQuantity;}
			set
			{	
				if (upQuantity != value)
				{		
					upQuantity = value; 
					try
					{
						OnUPQuantity();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool DownSpeedCheck
		{
			get{return downSpeedCheck;}
			set
			{	
				if (downSpeedCheck != value)
				{		
					downSpeedCheck = value; 
					try
					{
						OnDownSpeedCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int DownSpeed
		{
			get{return downSpeed;}
			set
			{	
				if (downSpeed != value)
				{		
					downSpeed = value; 
					try
					{
						OnDownSpeed();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool UpSpeedCheck
		{
			get{return upSpeedCheck;}
			set
			{	
				if (upSpeedCheck != value)
				{		
					upSpeedCheck = value; 
					try
					{
						OnUpSpeedCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int UpSpeed
		{
			get{return upSpeed;}
			set
			{	
				if (upSpeed != value)
				{		
					upSpeed = value; 
					try
					{
						OnUpSpeed();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// Defaults to true. Loading assigns through this property, so the event fires when the
		/// file holds false, although only a Load call made after construction can reach
		/// subscribers.
		/// </summary>
		public bool AutoStartTransferCheck
		{
			get{return autoStartCheck;}
			set
			{	
				if (autoStartCheck != value)
				{		
					autoStartCheck = value;
					try
					{
						OnAutoStartCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public bool RetrySpanCheck
		{
			get{return retrySpeedCheck;}
			set
			{	
				if (retrySpeedCheck != value)
				{		
					retrySpeedCheck = value; 
					try
					{
						OnRetrySpeedCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int RetrySpan
		{
			get{return retrySpeed;}
			set
			{	
				if (retrySpeed != value)
				{		
					retrySpeed = value; 
					try
					{
						OnRetrySpeed();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int RetryCount
		{
			get{return loginRetry;}
			set
			{	
				if (loginRetry != value)
				{		
					loginRetry = value; 
					try
					{
						OnLoginRetry();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// Plain flag with no event. It is persisted as FileListDeleteCheck.
		/// </summary>
		public bool FileListDeleteCheck
		{
			get{return fileListDeleteCheck;}
			set{fileListDeleteCheck = value;}
		}

		/// <summary>
		/// The comparison is on the raw ARGB integer, so two colors differing only in alpha count
		/// as different.
		/// </summary>
		public int ChatFontColor
		{
			get{return chatFontColor;}
			set
			{	
				if (chatFontColor != value)
				{		
					chatFontColor = value; 
					try
					{
						OnChatFontColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		
		public int ChatBackColor
		{
			get{return chatBackColor;}
			set
			{	
				if (chatBackColor != value)
				{		
					chatBackColor = value; 
					try
					{
						OnChatBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int UserListBackColor
		{
			get{return userListBackColor;}
			set
			{	
				if (userListBackColor != value)
				{		
					userListBackColor = value; 
					try
					{
						OnUserListBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		/// <summary>
		/// Stores into adminActiveColor with no event. AllSave and AllLoad map it to the
		/// AdminActiveColor element.
		/// </summary>
		public int HeadAdminActiveColor 
		{
			get{return adminActiveColor;}
			set 
			{
				adminActiveColor = value; 
			}
		}

		public int HeadAdminIdleColor 
		{
			get{return adminIdleColor;}
			set 
			{
				adminIdleColor = value; 
			}
		}

		/// <summary>
		/// Despite the name, this backs canKickActiveColor and is persisted under the
		/// CanKickActiveColor element. Renaming it must keep both the save and load sides in step.
		/// </summary>
		public int AdminActiveColor 
		{
			get{return canKickActiveColor;}
			set 
			{
				canKickActiveColor = value; 
			}
		}

		public int AdminIdleColor 
		{
			get{return canKickIdleColor;}
			set 
			{
				canKickIdleColor = value; 
			}
		}

		/// <summary>
		/// Backs guestActiveColor and is persisted as GuestActiveColor.
		/// </summary>
		public int UserActiveColor 
		{
			get{return guestActiveColor;}
			set 
			{
				guestActiveColor = value; 
			}
		}

		public int UserIdleColor 
		{
			get{return guestIdleColor;}
			set 
			{
				guestIdleColor = value; 
			}
		}

		/// <summary>
		/// Same compare-then-notify pattern as ChatFontColor.
		/// </summary>
		public int PMFontColor
		{
			get{return pmFontColor;}
			set
			{	
				if (pmFontColor != value)
				{		
					pmFontColor = value; 
					try
					{
						OnPMFontColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int PMBackColor
		{
			get{return pmBackColor;}
			set
			{	
				if (pmBackColor != value)
				{		
					pmBackColor = value; 
					try
					{
						OnPMBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		public int ChatUserColor
		{
			get{return chatUserColor;}
			set
			{	
				if (chatUserColor != value)
				{		
					chatUserColor = value; 
					try
					{
						OnChatUserColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int NewsFontColor
		{
			get{return newsFontColor;}
			set
			{	
				if (newsFontColor != value)
				{		
					newsFontColor = value; 
					try
					{
						OnNewsFontColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int NewsBackColor
		{
			get{return newsBackColor;}
			set
			{	
				if (newsBackColor != value)
				{		
					newsBackColor = value; 
					try
					{
						OnNewsBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int FileListFontColor
		{
			get{return fileFontColor;}
			set
			{	
				if (fileFontColor != value)
				{		
					fileFontColor = value; 
					try
					{
						OnFileFontColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int FileListBackColor
		{
			get{return fileBackColor;}
			set
			{	
				if (fileBackColor != value)
				{		
					fileBackColor = value; 
					try
					{
						OnFileBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int TrackerFontColor
		{
			get{return trackerFontColor;}
			set
			{	
				if (trackerFontColor != value)
				{		
					trackerFontColor = value; 
					try
					{
						OnTrackerFontColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public int TrackerBackColor
		{
			get{return trackerBackColor;}
			set
			{	
				if (trackerBackColor != value)
				{		
					trackerBackColor = value; 
					try
					{
						OnTrackerBackColor();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}


		/// <summary>
		/// Font.Equals compares the font's attributes rather than references, so assigning a
		/// distinct but equal Font keeps the old instance and raises nothing.
		/// </summary>
		public Font ChatFont
		{
			get{return chatFont;}
			set
			{	
				if (chatFont.Equals(value) == false)
				{		
					chatFont = value; 
					try
					{
						OnChatFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public Font UserListFont
		{
			get{return userListFont;}
			set
			{	
				if (userListFont.Equals(value) == false)
				{		
					userListFont = value; 
					try
					{
						OnUserListFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public Font PMFont
		{
			get{return msgFont;}
			set
			{	
				if (msgFont.Equals(value) == false)
				{		
					msgFont = value; 
					try
					{
						OnMsgFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
	
		public Font NewsFont
		{
			get{return newsFont;}
			set
			{	
				if (newsFont.Equals(value) == false)
				{		
					newsFont = value; 
					try
					{
						OnNewsFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		
		public Font FileListFont
		{
			get{return fileFont;}
			set
			{	
				if (fileFont.Equals(value) == false)
				{		
					fileFont = value; 
					try
					{
						OnFileFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		public Font TrackerFont
		{
			get{return trackerFont;}
			set
			{	
				if (trackerFont.Equals(value) == false)
				{		
					trackerFont = value; 
					try
					{
						OnTrackerFont();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}
		/// <summary>
		/// No event. Consumers read this color when they next draw, so a change shows only then.
		/// </summary>
		public int ChatTimeColor
		{
			get{return chatTimeColor;}
			set{chatTimeColor = value;}
		}

		public int ChatOptionColor
		{
			get{return chatOptionColor;}
			set{chatOptionColor = value;}
		}
		public int UserLoginColor
		{
			get{return userLoginColor;}
			set{userLoginColor = value;}
		}
		public int UserLogOutColor
		{
			get{return userLogOutColor;}
			set{userLogOutColor = value;}
		}
		public int UserNameChangeColor
		{
			get{return userNameChangeColor;}
			set{userNameChangeColor = value;}
		}

		public bool PlaySoundCheck
		{
			get{return playSoundCheck;}
			set{playSoundCheck = value;}
		}
		internal bool ChatSoundCheck
		{
			get{return chatSoundCheck;}
			set{chatSoundCheck = value;}
		}
		internal bool TransferCompSoundCheck
		{
			get{return transferCompSoundCheck;}
			set{transferCompSoundCheck = value;}
		}
		internal bool PMSoundCheck
		{
			get{return pMSoundCheck;}
			set{pMSoundCheck = value;}
		}
		internal bool LoginSoundCheck
		{
			get{return loginSoundCheck;}
			set{loginSoundCheck = value;}
		}
		internal bool LogOutSoundCheck
		{
			get{return logOutSoundCheck;}
			set{logOutSoundCheck = value;}
		}
		internal bool NewsPostSoundCheck
		{
			get{return newsPostSoundCheck;}
			set{newsPostSoundCheck = value;}
		}
		internal bool PCInviteSoundCheck
		{
			get{return pCInviteSoundCheck;}
			set{pCInviteSoundCheck = value;}
		}
		public bool FlashBarCheck
		{
			get{return flashBarCheck;}
			set{flashBarCheck = value;}
		}
		internal bool OnChatFlashCheck
		{
			get{return onChatFlashCheck;}
			set{onChatFlashCheck = value;}
		}
		internal bool OnMsgFlashCheck
		{
			get{return onMsgFlashCheck;}
			set{onMsgFlashCheck = value;}
		}
		internal bool OnUserLoginFlashCheck
		{
			get{return onUserLoginFlashCheck;}
			set{onUserLoginFlashCheck = value;}
		}
		internal bool OnUserLogOutFlashCheck
		{
			get{return onUserLogOutFlashCheck;}
			set{onUserLogOutFlashCheck = value;}
		}
		internal bool OnNewsPostFlashCheck
		{
			get{return onNewsPostFlashCheck;}
			set{onNewsPostFlashCheck = value;}
		}
		internal bool PCInviteFlashCheck
		{
			get{return pCInviteFlashCheck;}
			set{pCInviteFlashCheck = value;}
		}
		public bool AutoResumeCheck
		{
			get{return autoResumeCheck;}
			set{autoResumeCheck = value;}
		}
		internal bool OnLoginSoundCheck
		{
			get{return OnloginSoundCheck;}
			set{OnloginSoundCheck = value;}
		}
		internal bool PlayLoginSound
		{
			get{return playloginsound;}
			set{playloginsound = value;}
		}
		internal bool LogOutDialogCheck
		{
			get{return logoutDialogCheck;}
			set{logoutDialogCheck = value;}
		}
		internal bool FileOverrideCheck
		{
			get{return fileOverrideCheck;}
			set{fileOverrideCheck = value;}
		}
		internal bool FileListSingletonCheck
		{
			get{return fileListSingletonCheck;}
			set{fileListSingletonCheck = value;}
		}
		internal bool IENewWindowCheck
		{
			get{return iENewWindowCheck;}
			set{iENewWindowCheck = value;}
		}
		public int UploadBufferSize
		{
			get{return uploadBufferSize;}
			set{uploadBufferSize = value;}
		}
		internal bool AutoReloadCheck
		{
			get{return autoReloadCheck;}
			set{autoReloadCheck = value;}
		}
		internal bool KickBANDialogCheck
		{
			get{return kickBANDialogCheck;}
			set{kickBANDialogCheck = value;}
		}

		internal bool ThreadExpandAllCheck
		{
			get{return threadExpandAllCheck;}
			set{threadExpandAllCheck = value;}
		}
		/// <summary>
		/// Raises the event named OnShowInTasBarCheck. Loading writes the field directly, so no
		/// event fires for the stored value.
		/// </summary>
		public bool ShowInTaskBarCheck
		{
			get{return showInTaskBarCheck;}
			set
			{
				if(showInTaskBarCheck != value)
				{
					showInTaskBarCheck = value;
					try
					{
						OnShowInTasBarCheck();
					}
					catch (Exception e)
					{
						e.GetHashCode();
					}
				}
			}
		}

		internal bool FlashTaskTimerCheck
		{
			get{return flashTaskTimerCheck;}
			set{flashTaskTimerCheck = value;}
		}
		public int TNewsQouteColor
		{
			get{return tNewsQouteColor;}
			set{tNewsQouteColor = value;}
		}

		public bool PMChatCheck
		{
			get{return pMChatCheck;}
			set{pMChatCheck = value;}
		}

		public bool FroatThreadNewsCheck
		{
			get{return froatThreadNewsCheck;}
			set{froatThreadNewsCheck = value;}
		}
		public bool FileListSaveCheck
		{
			get{return fileListSaveCheck;}
			set{fileListSaveCheck = value;}
		}

		internal bool AutoReConnectCheck
		{
			get{return autoReConnectCheck;}
			set{autoReConnectCheck = value;}
		}

		internal bool ODUserListEnableCheck
		{
			get{return oDUserListEnableCheck;}
			set{oDUserListEnableCheck = value;}
		}

		internal string BELREMEX_DownloadURI
		{
			get{return BELREMEX_URI;}
		}

		internal bool NewBelremexStartUpCheck
		{
			get{return newBelremexStartUpCheck;}
			set{newBelremexStartUpCheck = value;}
		}

		/// <summary>
		/// This flag and RawCheckTime share OnUpdatingCheck, so a handler cannot tell which one
		/// changed and must re-read both.
		/// </summary>
		internal bool NewBelremexTimerCheck
		{
			get{return newBelremexTimerCheck;}
			set
			{
				if(newBelremexTimerCheck!=value)
				{
					newBelremexTimerCheck = value;
					try
					{
						OnUpdatingCheck();
					}
					catch{}
				}
			}
		}

		/// <summary>
		/// Minutes as stored and as written to CheckTime. The empty catch drops the
		/// missing-subscriber exception as well as any handler exception.
		/// </summary>
		internal decimal RawCheckTime
		{
			get{return checkTime;}
			set
			{
				if(checkTime!=value)
				{
					checkTime = value;
					try
					{
						OnUpdatingCheck();
					}
					catch{}
				}
			}
		}

		/// <summary>
		/// Converts the shared checkTime from minutes to milliseconds: the default 60 gives
		/// 3,600,000, and 1.5 gives 90,000.
		/// </summary>
		internal double KeywordCheckTime
		{
			get{return (double)checkTime * 60 * 1000;}
		}

		public bool KeywordCheck
		{
			get{return keywordCheck;}
			set{keywordCheck = value;}
		}

		/// <summary>
		/// Stores and returns the caller's array itself. Edits to its items show up in the next
		/// Save without any setter call.
		/// </summary>
		internal BRADERA.GUI.SAListItem[] SAItems
		{
			get{return saItems;}
			set{saItems = value;}
		}

		internal bool PMNoActiveWindowCheck
		{
			get{return pmNoActiveWindowCheck;}
			set{pmNoActiveWindowCheck = value;}
		}

		internal sbyte NewsBtnOpe
		{
			get{return newsBtnOpe;}
			set{newsBtnOpe = value;}
		}

		/// <summary>
		/// Compared and stored without an event. The getter applies the same empty-string fallback
		/// as the other folders.
		/// </summary>
		public string LogFolder
		{
			get{return CheckFolderPathData(logFolder);}
			set
			{	
				if (logFolder != value)
				{		
					logFolder = value;
				}
			}
		}

		#endregion

		/// <summary>
		/// Only the exact empty string is replaced, by the relative ".\\". A relative path is
		/// resolved against the process's current directory, not the startup folder.
		/// </summary>
		private string CheckFolderPathData(string Value)
		{
			if (Value == "") return ".\\";
			return Value;
		}
		#region Constructor
	
		internal SettingManager()
		{
			// Any exception from Load or from the status updates is swallowed, so construction
			// does not fail. If Load throws, the success status line is skipped.
			try
			{
				Splasher.Status = "Loading Config...";
				// Runs before any caller can hold this instance, so every event a setter raises
				// during this load finds no subscriber and is absorbed inside that setter.
				Load();
				Splasher.Status = "Loading Config... OK.";
			}
			catch (Exception e)
			{				
				e.GetHashCode();
			}

			// Computed once from the loaded flags. Later changes to PlaySoundCheck or
			// OnLoginSoundCheck do not update PlayLoginSound.
			if (PlaySoundCheck && OnLoginSoundCheck)
				PlayLoginSound = true;
			else
				PlayLoginSound = false;

		}

		#endregion

		#region Methods
		#region Serialize
		public void Save()
		{
			// BeginInvoke runs SaveSetting on a thread-pool thread, so Save returns before the
			// files are written. It reads the fields on that thread while other code may still be
			// changing them.
			SaveSettingDelegate saveSetting= new SaveSettingDelegate(SaveSetting);
			AsyncCallback callback = new AsyncCallback(CallBack);
			// The callback does nothing, and the async state is null.
			saveSetting.BeginInvoke(callback,null);
			return;			
		}

		/// <summary>
		/// Thread-pool entry point. Exceptions stop here, so a failed save does not reach the
		/// caller.
		/// </summary>
		private void SaveSetting()
		{
			try
			{
				AllSave();
			} 
			catch (Exception e)
			{
				e.GetHashCode();
			}
		}

		private void AllSave()
		{
			try
			{
				// FileMode.Create truncates or creates the file, but the Option folder must
				// already exist. Otherwise the constructor throws, the catch below drops it, and
				// neither the XML nor any font file is written.
				using (FileStream fs = new FileStream(Application.StartupPath + "\\Option\\BelremexSetting.xml", System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					// Encoding.UTF8 writes a byte-order mark, which the StreamReader in AllLoad
					// detects. No XML declaration is written, so the file starts with BelremexSetting.
					XmlTextWriter xw = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
					// Encoding.UTF8 writes a byte-order mark, which the StreamReader in AllLoad
					// detects. No XML declaration is written, so the file starts with
					// BelremexSetting.
					xw.Formatting = Formatting.Indented;
					xw.Indentation = 2;
					// Group elements only organize the file for readers. AllLoad ignores them and
					// matches leaf names anywhere, so every leaf name here must stay unique across
					// the whole document.
					xw.WriteStartElement("BelremexSetting");
					
					xw.WriteStartElement("UserData");
					xw.WriteElementString("NickName",nickName);
					xw.WriteElementString("ICON",XmlConvert.ToString(userIcon));
					xw.WriteElementString("AlwaysActive",XmlConvert.ToString(alwaysActive));
					// Goes through the getter, which returns the field unchanged. A value loaded
					// through the setter is therefore always positive here.
					xw.WriteElementString("IconViewCount",XmlConvert.ToString(IconViewCount));
					xw.WriteEndElement();
					
					xw.WriteStartElement("FolderPath");
					// The raw fields are written, not the DownloadFolder-style getters, so an
					// empty path is saved empty. On load it becomes an absolute path under the
					// startup folder.
					xw.WriteElementString("DownloadFolder",downFolder);
					xw.WriteElementString("FavoriteFolder",favoriteFolder);
					xw.WriteElementString("LogFolder",logFolder);
					xw.WriteEndElement();
					
					xw.WriteStartElement("FileSetting");
					xw.WriteElementString("Que",XmlConvert.ToString(que));
					xw.WriteElementString("ParallelQue",XmlConvert.ToString(parallelQue));
					xw.WriteElementString("DownQuantityCheck",XmlConvert.ToString(downQuantityCheck));
					xw.WriteElementString("UPQuantityCheck",XmlConvert.ToString(upQuantityCheck));
					xw.WriteElementString("DownSpeedCheck",XmlConvert.ToString(downSpeedCheck));
					xw.WriteElementString("UpSpeedCheck",XmlConvert.ToString(upSpeedCheck));
					xw.WriteElementString("RetrySpeedCheck",XmlConvert.ToString(retrySpeedCheck));
					xw.WriteElementString("DownQuantity",XmlConvert.ToString(downQuantity));
					xw.WriteElementString("UPQuantity",XmlConvert.ToString(upQuantity));
					xw.WriteElementString("DownSpeed",XmlConvert.ToString(downSpeed));
					// The property getter returns upSpeed, so this matches writing the field.
					xw.WriteElementString("UpSpeed",XmlConvert.ToString(UpSpeed));
					xw.WriteElementString("RetrySpeed",XmlConvert.ToString(retrySpeed));
					xw.WriteElementString("AutoStartCheck",XmlConvert.ToString(AutoStartTransferCheck));
					xw.WriteElementString("LoginRetry",XmlConvert.ToString(loginRetry));
					xw.WriteElementString("FileListDeleteCheck",XmlConvert.ToString(fileListDeleteCheck));
					xw.WriteElementString("AutoResumeCheck", XmlConvert.ToString(autoResumeCheck));
					// Lower-case first letter. The case label in AllLoad uses the same spelling
					// and must stay in step, because element matching is case-sensitive.
					xw.WriteElementString("fileListSaveCheck",XmlConvert.ToString(fileListSaveCheck));
					xw.WriteEndElement();
					
					xw.WriteStartElement("ColorSetting");
					xw.WriteElementString("ChatFontColor",XmlConvert.ToString(chatFontColor));
					xw.WriteElementString("ChatBackColor",XmlConvert.ToString(chatBackColor));
					xw.WriteElementString("UserListBackColor",XmlConvert.ToString(userListBackColor));
					xw.WriteElementString("PMFontColor",XmlConvert.ToString(pmFontColor));
					xw.WriteElementString("PMBackColor",XmlConvert.ToString(pmBackColor));
					xw.WriteElementString("ChatUserColor",XmlConvert.ToString(chatUserColor));
					xw.WriteElementString("NewsFontColor",XmlConvert.ToString(newsFontColor));
					xw.WriteElementString("NewsBackColor",XmlConvert.ToString(newsBackColor));
					xw.WriteElementString("FileFontColor",XmlConvert.ToString(fileFontColor));
					xw.WriteElementString("FileBackColor",XmlConvert.ToString(fileBackColor));
					xw.WriteElementString("TrackerFontColor",XmlConvert.ToString(trackerFontColor));
					xw.WriteElementString("TrackerBackColor",XmlConvert.ToString(trackerBackColor));
					xw.WriteElementString("ChatTimeColor",XmlConvert.ToString(chatTimeColor));
					xw.WriteElementString("ChatOptionColor",XmlConvert.ToString(chatOptionColor));
					xw.WriteElementString("UserLoginColor",XmlConvert.ToString(userLoginColor));
					xw.WriteElementString("UserLogOutColor",XmlConvert.ToString(userLogOutColor));
					xw.WriteElementString("UserNameChangeColor",XmlConvert.ToString(userNameChangeColor));
					xw.WriteElementString("TNewsQouteColor",XmlConvert.ToString(tNewsQouteColor));
					// Element names follow the fields, not the properties. HeadAdmin* properties
					// go to Admin*, Admin* properties to CanKick*, and User* properties to Guest*,
					// mirrored in AllLoad.
					xw.WriteElementString("AdminActiveColor",XmlConvert.ToString(HeadAdminActiveColor));
					xw.WriteElementString("AdminIdleColor",XmlConvert.ToString(HeadAdminIdleColor));
					xw.WriteElementString("CanKickActiveColor",XmlConvert.ToString(AdminActiveColor));
					xw.WriteElementString("CanKickIdleColor",XmlConvert.ToString(AdminIdleColor));
					xw.WriteElementString("GuestActiveColor",XmlConvert.ToString(UserActiveColor));
					xw.WriteElementString("GuestIdleColor",XmlConvert.ToString(UserIdleColor));
					xw.WriteEndElement();
					
					xw.WriteStartElement("ChatAndPM");
					xw.WriteElementString("UserLoginOut",XmlConvert.ToString(userLoginOut));
					xw.WriteElementString("ChatTime",XmlConvert.ToString(chatTime));
					xw.WriteElementString("RefusePC",XmlConvert.ToString(refusePC));
					xw.WriteElementString("RefusePM",XmlConvert.ToString(refusePM));
					xw.WriteElementString("AutoReplyPM",XmlConvert.ToString(autoReplyPM));
					// The element is named AutoReplyMsg, unlike the property AutoReplyPMMsg. The
					// reader uses this shorter name.
					xw.WriteElementString("AutoReplyMsg",autoReplyPMMsg);
					xw.WriteElementString("PMChatCheck",XmlConvert.ToString(pMChatCheck));
					xw.WriteElementString("SaveChatLog",XmlConvert.ToString(saveChatLog));
					xw.WriteElementString("SavePMLogCheck",XmlConvert.ToString(savePMLogCheck));
					xw.WriteElementString("PMNoActiveWindowCheck",XmlConvert.ToString(PMNoActiveWindowCheck));
					xw.WriteEndElement();

					xw.WriteStartElement("SoundSetting");
					xw.WriteElementString("PlaySoundCheck",XmlConvert.ToString(playSoundCheck));
					xw.WriteElementString("ChatSoundCheck",XmlConvert.ToString(chatSoundCheck));
					xw.WriteElementString("TransferCompSoundCheck",XmlConvert.ToString(transferCompSoundCheck));
					xw.WriteElementString("PMSoundCheck",XmlConvert.ToString(pMSoundCheck));
					xw.WriteElementString("LoginSoundCheck",XmlConvert.ToString(loginSoundCheck));
					xw.WriteElementString("LogOutSoundCheck",XmlConvert.ToString(logOutSoundCheck));
					xw.WriteElementString("NewsPostSoundCheck",XmlConvert.ToString(newsPostSoundCheck));
					xw.WriteElementString("PCInviteSoundCheck",XmlConvert.ToString(pCInviteSoundCheck));
					// Only the stored preference is saved. playloginsound is derived again from
					// this and PlaySoundCheck on each start.
					xw.WriteElementString("OnLoginSoundCheck",XmlConvert.ToString(OnLoginSoundCheck));
					xw.WriteEndElement();
					
					xw.WriteStartElement("FlashSetting");
					xw.WriteElementString("FlashBarCheck",XmlConvert.ToString(flashBarCheck));
					xw.WriteElementString("OnChatFlashCheck",XmlConvert.ToString(onChatFlashCheck));
					xw.WriteElementString("OnMsgFlashCheck",XmlConvert.ToString(onMsgFlashCheck));
					xw.WriteElementString("OnUserLoginFlashCheck",XmlConvert.ToString(onUserLoginFlashCheck));
					xw.WriteElementString("OnUserLogOutFlashCheck",XmlConvert.ToString(onUserLogOutFlashCheck));
					xw.WriteElementString("OnNewsPostFlashCheck",XmlConvert.ToString(onNewsPostFlashCheck));
					xw.WriteElementString("PCInviteFlashCheck",XmlConvert.ToString(pCInviteFlashCheck));
					xw.WriteEndElement();

					xw.WriteStartElement("UpdateCheckSetting");
					xw.WriteElementString("NewBelremexStartUpCheck",XmlConvert.ToString(newBelremexStartUpCheck));
					xw.WriteElementString("NewBelremexTimerCheck",XmlConvert.ToString(newBelremexTimerCheck));
					// XmlConvert writes the decimal in invariant format, for example 60 or 1.5.
					xw.WriteElementString("CheckTime",XmlConvert.ToString(checkTime));
					xw.WriteEndElement();

					// Layout: a Count element first, then SAListItem0..SAListItemN-1, each holding
					// Keyword, SoundFilePath, Sound and Dialog in that order. The reader needs
					// Count before the items, Keyword first to create each item, and Dialog last
					// to move to the next index.
					if(saItems!=null && saItems.Length>0)
					{
						xw.WriteStartElement("SAListItems");
						xw.WriteStartElement("Count");
						xw.WriteString(saItems.Length.ToString());
						xw.WriteEndElement();
						for(int i=0;i<saItems.Length;i++)
						{
							xw.WriteStartElement("SAListItem"+i.ToString());
							xw.WriteStartElement("Keyword");
							xw.WriteString(saItems[i].Keyword);
							xw.WriteEndElement();
							xw.WriteStartElement("SoundFilePath");
							xw.WriteString(saItems[i].SoundFilePath);
							xw.WriteEndElement();
							xw.WriteStartElement("Sound");
							// bool.ToString gives "True" or "False", which bool.Parse on the read
							// side accepts regardless of case.
							xw.WriteString(saItems[i].Sound.ToString());
							xw.WriteEndElement();
							xw.WriteStartElement("Dialog");
							xw.WriteString(saItems[i].Dialog.ToString());
							xw.WriteEndElement();
							xw.WriteEndElement();
						}
						xw.WriteEndElement();
					}
					
					xw.WriteStartElement("OtherSetting");
					xw.WriteElementString("LogOutDialogCheck",XmlConvert.ToString(LogOutDialogCheck));
					xw.WriteElementString("FileOverrideCheck",XmlConvert.ToString(FileOverrideCheck));
					xw.WriteElementString("FileListSingletonCheck",XmlConvert.ToString(fileListSingletonCheck));
					xw.WriteElementString("IENewWindowCheck",XmlConvert.ToString(iENewWindowCheck));
					xw.WriteElementString("UploadBufferSize",XmlConvert.ToString(uploadBufferSize));
					xw.WriteElementString("AutoReloadCheck",XmlConvert.ToString(autoReloadCheck));
					xw.WriteElementString("KickBANDialogCheck",XmlConvert.ToString(kickBANDialogCheck));
					xw.WriteElementString("ThreadExpandAllCheck",XmlConvert.ToString(threadExpandAllCheck));
					xw.WriteElementString("ShowInTaskBarCheck",XmlConvert.ToString(showInTaskBarCheck));
					xw.WriteElementString("FlashTaskTimerCheck",XmlConvert.ToString(flashTaskTimerCheck));
					xw.WriteElementString("FroatThreadNewsCheck",XmlConvert.ToString(froatThreadNewsCheck));
					xw.WriteElementString("AutoReConnectCheck",XmlConvert.ToString(autoReConnectCheck));
					xw.WriteElementString("ODUserListEnableCheck",XmlConvert.ToString(oDUserListEnableCheck));
					// Written back unchanged. Since the property has no setter, this only
					// round-trips what was loaded or the default.
					xw.WriteElementString("BELREMEXDownloadURI",BELREMEX_URI);
					// Uses bool.ToString ("True"/"False") rather than XmlConvert's "true"/"false".
					// Both forms parse with bool.Parse on load.
					xw.WriteElementString("KeywordCheck",KeywordCheck.ToString());
					xw.WriteElementString("NewsBtnOpe",newsBtnOpe.ToString());
					// Persists the static EncodeName, which AllLoad assigns back into the static
					// field.
					xw.WriteElementString("Encoding",EncodeName);
					xw.WriteEndElement();
					
					xw.WriteEndElement();
					// The fonts are written while the XML stream is still open. FontSerialize
					// catches its own failures, so a font error does not stop the XML from being
					// closed below.
					FontSerialize("ChatFont.bin",chatFont);
					FontSerialize("UserListFont.bin",userListFont);
					FontSerialize("MsgFont.bin",msgFont);
					FontSerialize("ChatFont.bin",chatFont);
					FontSerialize("UserListFont.bin",userListFont);
					FontSerialize("MsgFont.bin",msgFont);
					FontSerialize("NewsFont.bin",newsFont);
					FontSerialize("FileFont.bin",fileFont);
					FontSerialize("TrackerFont.bin",trackerFont);
					// Closing the writer flushes its buffer and closes fs, so the using block's
					// Dispose that follows has nothing left to release.
					xw.Close();
				}
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
		}

		/// <summary>
		/// Writes one binary file per font under Option, truncating any old copy. Each call catches
		/// its own exception, so one failed font file does not stop the rest.
		/// </summary>
		private void FontSerialize(string fileName, Font font)
		{
			try
			{
				IFormatter formatter = new BinaryFormatter();
				using(Stream stream = new FileStream(Application.StartupPath+"\\Option\\"+fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					formatter.Serialize(stream,font);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
		}

		/// <summary>
		/// Completion callback for Save. It does no work, and SaveSetting has already handled any
		/// failure itself.
		/// </summary>
		private void CallBack(IAsyncResult ar)
		{
			return;
		}
		#endregion
		#region Deserialize
		public void Load()
		{
			// AllLoad catches its own parse and file errors, so the plain Exception thrown here is
			// reached only when something escapes it, such as an error from its finally block. The
			// original exception is not kept as an inner exception.
			try
			{
				AllLoad();
			}
			catch (Exception e)
			{
				e.GetHashCode();
				throw new Exception();
			}
		}
		
		private void AllLoad()
		{
			try
			{
				// StreamReader detects the byte-order mark AllSave writes and otherwise defaults
				// to UTF-8. A missing file throws FileNotFoundException, which the outer catch
				// drops, leaving all XML-backed fields at their defaults.
				using (StreamReader sr = new StreamReader (Application.StartupPath + "\\Option\\BelremexSetting.xml"))
				{
					XmlTextReader xr = new XmlTextReader (sr);
					// With no resolver, the reader fetches no external DTD or entity referenced by
					// the file.
					xr.XmlResolver = null;
					while (xr.Read())
					{
						// Whitespace, text and end-element nodes are skipped. Only start elements
						// are dispatched, whatever group they sit in.
						if (xr.NodeType != XmlNodeType.Element) continue;

						switch (xr.Name)
						{
							// The common pattern: the first Read moves onto the text child, whose
							// Value is taken, and the second Read moves onto the end element. A
							// parse exception in any case leaves the rest of the file unread, with
							// later fields keeping their current values.
							case "NickName":
								xr.Read();
								nickName = xr.Value;
								xr.Read();
								break;
							case "ICON":
								xr.Read();
								userIcon = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "AlwaysActive":
								xr.Read();
								alwaysActive = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "IconViewCount":
								xr.Read();
								IconViewCount = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "DownloadFolder":
								// An empty element has no text child, so it is caught before Read.
								// Both the empty and the empty-text forms fall back to an absolute
								// path under Application.StartupPath.
								if(xr.IsEmptyElement) { downFolder = Application.StartupPath + "\\DownLoads"; break; }
								xr.Read();
								downFolder = xr.Value;
								if(downFolder.Equals("")) downFolder = Application.StartupPath + "\\DownLoads";
								xr.Read();
								break;
							case "FavoriteFolder":
								if(xr.IsEmptyElement) { favoriteFolder = Application.StartupPath + "\\お気に入り"; break; }
								xr.Read();
								favoriteFolder = xr.Value;
								if(favoriteFolder.Equals("")) favoriteFolder = Application.StartupPath + "\\お気に入り";
								xr.Read();
								break;
							// Unlike its neighbours this case does not read past the text node.
							// The loop's next Read then lands on the end element, which the
							// element filter skips.
							case "LogFolder":
								if(xr.IsEmptyElement) { logFolder = Application.StartupPath + "\\Log"; break; }
								xr.Read();
								logFolder = xr.Value;
								if(logFolder.Equals("")) logFolder = Application.StartupPath + "\\Log";
								break;
							case "Que":
								xr.Read();
								que = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ParallelQue":
								xr.Read();
								parallelQue = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "DownQuantityCheck":
								xr.Read();
								downQuantityCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "UPQuantityCheck":
								xr.Read();
								upQuantityCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "DownSpeedCheck":
								xr.Read();
								downSpeedCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "UpSpeedCheck":
								xr.Read();
								upSpeedCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "RetrySpeedCheck":
								xr.Read();
								retrySpeedCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "AutoStartCheck":
								xr.Read();
								// Assigns through the property, so OnAutoStartCheck is raised when
								// the stored value differs from the current one.
								AutoStartTransferCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "DownQuantity":
								xr.Read();
								downQuantity = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UPQuantity":
								xr.Read();
								upQuantity = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "DownSpeed":
								xr.Read();
								downSpeed = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UpSpeed":
								xr.Read();
								upSpeed = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "RetrySpeed":
								xr.Read();
								retrySpeed = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "LoginRetry":
								xr.Read();
								loginRetry = Convert.ToInt32(xr.Value);	
								xr.Read();
								break;
							case "FileListDeleteCheck":
								xr.Read();
								fileListDeleteCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "AutoResumeCheck":
								xr.Read();
								autoResumeCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "fileListSaveCheck":
								xr.Read();
								fileListSaveCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ChatFontColor":
								xr.Read();
								chatFontColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "ChatBackColor":
								xr.Read();
								chatBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UserListBackColor":
								xr.Read();
								// Goes through the property, so a changed value raises
								// OnUserListBackColor, unlike the neighbouring color cases that
								// assign fields directly.
								UserListBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "PMFontColor":
								xr.Read();
								pmFontColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "PMBackColor":
								xr.Read();
								pmBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "ChatUserColor":
								xr.Read();
								chatUserColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "NewsFontColor":
								xr.Read();
								newsFontColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "NewsBackColor":
								xr.Read();
								newsBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "FileFontColor":
								xr.Read();
								fileFontColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "FileBackColor":
								xr.Read();
								fileBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "TrackerFontColor":
								xr.Read();
								trackerFontColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "TrackerBackColor":
								xr.Read();
								trackerBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "ChatTimeColor":
								xr.Read();
								chatTimeColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "ChatOptionColor":
								xr.Read();
								chatOptionColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UserLoginColor":
								xr.Read();
								userLoginColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UserLogOutColor":
								xr.Read();
								userLogOutColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UserNameChangeColor":
								xr.Read();
								userNameChangeColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "TNewsQouteColor":
								xr.Read();
								tNewsQouteColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "AdminActiveColor":
								xr.Read();
								// The AdminActiveColor element maps to HeadAdminActiveColor, which
								// is the adminActiveColor field. This mirrors the mapping in
								// AllSave.
								HeadAdminActiveColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "AdminIdleColor":
								xr.Read();
								HeadAdminIdleColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "CanKickActiveColor":
								xr.Read();
								// The CanKick elements load into the Admin* properties, which back
								// the canKick fields.
								AdminActiveColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "CanKickIdleColor":
								xr.Read();
								AdminIdleColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "GuestActiveColor":
								xr.Read();
								UserActiveColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "GuestIdleColor":
								xr.Read();
								UserIdleColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "UserLoginOut":
								xr.Read();
								userLoginOut = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ChatTime":
								xr.Read();
								chatTime = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "RefusePC":
								xr.Read();
								refusePC = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "PMNoActiveWindowCheck":
								xr.Read();
								PMNoActiveWindowCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "RefusePM":
								xr.Read();
								// Through the property, so OnRefusePM is raised when the loaded
								// value differs.
								RefusePMCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "AutoReplyPM":
								xr.Read();
								autoReplyPM = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "AutoReplyMsg":
								xr.Read();
								autoReplyPMMsg = xr.Value;
								xr.Read();
								break;
							case "PMChatCheck":
								xr.Read();
								pMChatCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "SaveChatLog":
								xr.Read();
								saveChatLog = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "SavePMLogCheck":
								xr.Read();
								savePMLogCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "PlaySoundCheck":
								xr.Read();
								playSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ChatSoundCheck":
								xr.Read();
								chatSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "TransferCompSoundCheck":
								xr.Read();
								transferCompSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "PMSoundCheck":
								xr.Read();
								pMSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "LoginSoundCheck":
								xr.Read();
								LoginSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "LogOutSoundCheck":
								xr.Read();
								logOutSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "NewsPostSoundCheck":
								xr.Read();
								newsPostSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "PCInviteSoundCheck":
								xr.Read();
								pCInviteSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnLoginSoundCheck":
								xr.Read();
								OnLoginSoundCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "FlashBarCheck":
								xr.Read();
								flashBarCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnChatFlashCheck":
								xr.Read();
								onChatFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnMsgFlashCheck":
								xr.Read();
								onMsgFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnUserLoginFlashCheck":
								xr.Read();
								onUserLoginFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnUserLogOutFlashCheck":
								xr.Read();
								onUserLogOutFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "OnNewsPostFlashCheck":
								xr.Read();
								onNewsPostFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "PCInviteFlashCheck":
								xr.Read();
								pCInviteFlashCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "LogOutDialogCheck":
								xr.Read();
								LogOutDialogCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "FileOverrideCheck":
								xr.Read();
								FileOverrideCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "FileListSingletonCheck":
								xr.Read();
								fileListSingletonCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "IENewWindowCheck":
								xr.Read();
								iENewWindowCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "UploadBufferSize":
								xr.Read();
								uploadBufferSize = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
							case "AutoReloadCheck":
								xr.Read();
								autoReloadCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "KickBANDialogCheck":
								xr.Read();
								kickBANDialogCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ThreadExpandAllCheck":
								xr.Read();
								threadExpandAllCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ShowInTaskBarCheck":
								xr.Read();
								showInTaskBarCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "FlashTaskTimerCheck":
								xr.Read();
								flashTaskTimerCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "FroatThreadNewsCheck":
								xr.Read();
								froatThreadNewsCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "AutoReConnectCheck":
								xr.Read();
								autoReConnectCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "ODUserListEnableCheck":
								xr.Read();
								oDUserListEnableCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "BELREMEXDownloadURI":
								xr.Read();
								// The only place the download address changes, because the
								// property that exposes it is read-only.
								BELREMEX_URI = xr.Value;
								xr.Read();
								break;
							case "NewBelremexStartUpCheck":
								xr.Read();
								NewBelremexStartUpCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "NewBelremexTimerCheck":
								xr.Read();
								// NewBelremexTimerCheck and RawCheckTime both raise OnUpdatingCheck
								// when the loaded value differs from the current one.
								NewBelremexTimerCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "CheckTime":
								xr.Read();
								// Through RawCheckTime, so OnUpdatingCheck fires when the stored
								// minutes differ from the current value of 60.
								RawCheckTime = decimal.Parse(xr.Value);
								xr.Read();
								break;
							case "KeywordCheck":
								xr.Read();
								keywordCheck = bool.Parse(xr.Value);
								xr.Read();
								break;
							case "NewsBtnOpe":
								xr.Read();
								// Out-of-range text throws OverflowException, which ends the load
								// at this element.
								newsBtnOpe = Convert.ToSByte(xr.Value);
								xr.Read();
								break;
							case "Encoding":
								xr.Read();
								// Overwrites the static field for every instance in the process.
								EncodeName = xr.Value;
								xr.Read();
								break;
							case "Count":
								xr.Read();
								// Allocates one slot per stored item. For example, Count 2 gives
								// an array of length 2, and Count 0 gives an empty array, so the
								// loop below does not run.
								saItems = new SAListItem[int.Parse(xr.Value)];
								
								// Moves past Count's end element before the item elements are
								// scanned.
								xr.Read();
								// i advances only when a Dialog element is read. Each item's four
								// children therefore fill the same slot, and the SAListItemN
								// wrapper elements match no branch and are passed over.
								for(int i=0;i<saItems.Length;)
								{
									xr.Read();
									// MoveToContent skips whitespace and comments. Anything that
									// is not a start element, such as an end element, sends the
									// loop back for another Read.
									if(xr.MoveToContent() != XmlNodeType.Element) continue;
									if(xr.Name == "Keyword")
									{
										// Each item is created only when its Keyword appears, so
										// SoundFilePath, Sound and Dialog rely on Keyword coming
										// first within each item.
										saItems[i] = new SAListItem();
										// ReadString returns the element's text and leaves the
										// reader on its end element, so the next Read reaches the
										// following sibling.
										saItems[i].Keyword = xr.ReadString();
									}
									if(xr.Name == "SoundFilePath")
									{
										saItems[i].SoundFilePath = xr.ReadString();
									}
									if(xr.Name == "Sound")
									{
										saItems[i].Sound = bool.Parse(xr.ReadString());
									}
									if(xr.Name == "Dialog")
									{
										saItems[i].Dialog = bool.Parse(xr.ReadString());
										i++;
									}
								}
		
								break;
						}
					}
				}
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			finally
			{
				// Runs whether the XML loaded, failed part-way or was missing, so the fonts are
				// restored in every case.
				DeserializeFont();				
			}
		}

		/// <summary>
		/// Each font loads in its own try block, so a missing or unreadable file leaves only that
		/// font at its current value. The other fonts are unaffected.
		/// </summary>
		private void DeserializeFont()
		{
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// The binder limits which type names the stream may resolve to. A stream naming
				// any other type throws, and the catch leaves the current font in place.
				formatter.Binder = new FontBinder();
				using(Stream stream= new FileStream(Application.StartupPath+"\\Option\\ChatFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					chatFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new FontBinder();
				using(Stream stream=new FileStream(Application.StartupPath+"\\Option\\MsgFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					msgFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new FontBinder();
				using(Stream stream= new FileStream(Application.StartupPath+"\\Option\\UserListFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					userListFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new FontBinder();
				using(Stream stream= new FileStream(Application.StartupPath+"\\Option\\NewsFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					newsFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new FontBinder();
				using(Stream stream= new FileStream(Application.StartupPath+"\\Option\\FileFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					fileFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new FontBinder();
				using(Stream stream=new FileStream(Application.StartupPath+"\\Option\\TrackerFont.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					trackerFont = (Font)formatter.Deserialize(stream);
				}		
			}
			catch (Exception e)
			{
				e.GetHashCode();
			}
		}

		/// <summary>
		/// Resolves only the Font, FontStyle and GraphicsUnit type names, looking each up in the
		/// assembly that defines Font and ignoring the assembly name recorded in the stream.
		/// </summary>
		private sealed class FontBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(Font).FullName || typeName == typeof(FontStyle).FullName || typeName == typeof(GraphicsUnit).FullName)
					return typeof(Font).Assembly.GetType(typeName);
				// Any other type name fails here, before deserialization can create an object of
				// that type.
				throw new SerializationException(typeName);
			}
		}

		#endregion
		#endregion
	}
}
