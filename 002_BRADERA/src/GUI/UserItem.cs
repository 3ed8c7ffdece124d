/*
 * Holds one chat user's name, socket number, status flags and icon, and turns the flag bits into a
 * display color read from the application's settings.
 */
using System.Drawing;

namespace BRADERA.GUI
{
	public class UserItem
	{
		private const short HAS_BEEN_IDLE = 0x1;
		private const short CAN_DISCONNECT_USERS = 0x02;
		/// <summary>
		/// 18 sets bits 0x02 and 0x10, so any value passing this mask test also passes the
		/// CAN_DISCONNECT_USERS test.
		/// </summary>
		private const short ADMIN = (18);
		
		private int sock;
		private string userName;
		private int hlColor;
		private int icon;
		public Bitmap RawImage;
		private App app;

		public int Sock
		{
			get
			{
				return sock;
			}
		}

		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}
		
		public Color UserNameColor
		{
			get
			{
				return GetColor( this.hlColor );
			}
		}
		
		public int HLColor
		{
			get
			{
				return hlColor;
			}
			set
			{
				hlColor = value;
			}
		}

		public int Icon
		{
			get
			{
				return icon;
			}
			set
			{
				icon = value;
			}
		}

		/// <summary>
		/// Each read wraps RawImage in a new TextureBrush, which the caller then owns.
		/// </summary>
		public TextureBrush BackIcon
		{
			get
			{
				return new TextureBrush( RawImage );
			}
		}

		public UserItem( App app , string userName , int sock , int color , int icon , Bitmap iconImage )
		{
			this.app = app;
			this.userName = userName;
			this.sock = sock;
			this.hlColor = color;
			this.icon = icon;
			this.RawImage = iconImage;
		}

		public override string ToString()
		{
			return userName;			
		}

		private Color GetColor( int color )
		{
			// Starts at the active user tier, raises it to admin and then head admin as the mask
			// tests pass, then adds one for the idle bit to land on that tier's idle member: flags
			// 0x13 give 3, then 5, then 6, HeadAdminIdle; flags 0x01 give UserIdle.
			int intColor = (int)UserColor.UserActive;
			if( ( color & CAN_DISCONNECT_USERS) == CAN_DISCONNECT_USERS)
				intColor = (int)UserColor.AdminActive;
			if( ( color & ADMIN ) == ADMIN )
				intColor = (int)UserColor.HeadAdminActive;
			if( (color & HAS_BEEN_IDLE ) == HAS_BEEN_IDLE )
				intColor++;

			switch( intColor)
			{
				case (int)UserColor.UserActive:
					return Color.FromArgb(app.Setting.UserActiveColor);
				case (int)UserColor.UserIdle:
					return Color.FromArgb(app.Setting.UserIdleColor);
				case (int)UserColor.AdminActive:
					return Color.FromArgb(app.Setting.AdminActiveColor);
				case (int)UserColor.AdminIdle:
					return Color.FromArgb(app.Setting.AdminIdleColor);
				case (int)UserColor.HeadAdminActive:
					return Color.FromArgb(app.Setting.HeadAdminActiveColor);
				case (int)UserColor.HeadAdminIdle:
					return Color.FromArgb(app.Setting.HeadAdminIdleColor);
				default:
					return Color.Black;
			}
		}

		/// <summary>
		/// Members run 1 to 6 with each idle value directly after its active value, which the
		/// increment in GetColor relies on.
		/// </summary>
		private enum UserColor
		{
			UserActive = 1,
			UserIdle,
			AdminActive,
			AdminIdle,
			HeadAdminActive,
			HeadAdminIdle
		}
	}
}
