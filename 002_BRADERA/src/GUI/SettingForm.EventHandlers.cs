/*
 * Handles the settings dialog's UI events: Apply saves settings, OK saves then closes, and Cancel
 * closes without saving. The font and color handlers are each shared by several controls and use
 * the sender to decide which font field, label or PictureBox to update. The icon handlers keep
 * IconNumberBox, IconScrollBar, the IconViewBox preview and the paged IconViewList in step through
 * the shared icon object, converting between icon numbers and offsets. The form holds the newIcon
 * bitmap and the bitmaps inside list items, disposing them when they are replaced and when the
 * form closes. The checkbox handlers enable or disable groups of dependent options.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public partial class SettingForm : System.Windows.Forms.Form
	{
		#region 適用ボタンを押した時の処理
		/// <summary>
		/// 適用ボタンを押した時の処理
		/// </summary>
		private void ApplyBtn_Click(object sender, System.EventArgs e)
		{
			// Unlike OK, Apply leaves the form open after SaveSetting, so the user can keep
			// editing.
			SaveSetting();
		}
		#endregion 適用ボタンを押した時の処理

		#region OKボタンを押した時の処理
		/// <summary>
		/// OKボタンを押した時の処理
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// SaveSetting runs first, so the form closes only after it returns; if it throws,
			// Close is never reached and the dialog stays open.
			SaveSetting();
			this.Close();
		}
		#endregion OKボタンを押した時の処理

		#region 再接続時間ボックスにデータが入っているかチェック
		/// <summary>
		/// 再接続時間ボックスにデータが入っているかチェック
		/// </summary>
		/// <returns>入力されていなければ1を返す</returns>
		private int NumberBoxDataCheck(TextBox check)
		{
			// Empty text falls back to 1, and any other text is parsed, so "30" gives 30 and ""
			// gives 1; whitespace is not treated as empty, and non-numeric or out-of-range text
			// throws from Convert.ToInt32.
			if (check.Text == "")
			{
				return 1;
			}
			else
			{
				return System.Convert.ToInt32(check.Text);
			}
		}
		#endregion 再接続時間ボックスにデータが入っているかチェック

		#region フォント選択ボタンを押した時の処理
		/// <summary>
		/// フォント選択ボタンを押した時の処理
		/// </summary>
		private void FontBtn_Click(object sender, System.EventArgs e)
		{
			// One FontDialog serves all the font buttons: the sender picks which font field and
			// label change, and Cancel leaves both untouched.
			FontDialog fontDialog = new FontDialog();
			fontDialog.ShowColor = false;		//カラー選択は表示しない
			
			// A sender that is not a Button becomes null, so it matches none of the branches and
			// no dialog is shown.
			if (sender as Button == ChatFontBtn)
			{
				fontDialog.Font = ChatFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					ChatFont = fontDialog.Font;
					// The chat label shows the font name without the "Name:" prefix the other
					// labels use; for a 9-point font it ends in " Size:9".
					ChatFontLabel.Text = ChatFont.Name + " Size:" + ChatFont.Size;
				}
			}

			if (sender as Button == UserListFontBtn)
			{
				fontDialog.Font = UserListFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					UserListFont = fontDialog.Font;
					UserListFontLabel.Text = "Name:" + UserListFont.Name + " Size:" + UserListFont.Size;
				}
			}

			if (sender as Button == PMFontBtn)
			{
				fontDialog.Font = MsgFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					MsgFont = fontDialog.Font;
					MsgFontLabel.Text = "Name:" + MsgFont.Name + " Size:" + MsgFont.Size;
				}
			}

			if (sender as Button == NewsFontBtn)
			{
				fontDialog.Font = NewsFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					NewsFont = fontDialog.Font;
					NewsFontLabel.Text = "Name:" + NewsFont.Name + " Size:" + NewsFont.Size;
				}
			}

			if (sender as Button == FileFontBtn)
			{
				fontDialog.Font = FileFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					FileFont = fontDialog.Font;
					FileFontLabel.Text = "Name:" + FileFont.Name + " Size:" + FileFont.Size;
				}
			}

			if (sender as Button == TrackerFontBtn)
			{
				fontDialog.Font = TrackerFont;
				if (fontDialog.ShowDialog() != DialogResult.Cancel)
				{
					TrackerFont = fontDialog.Font;
					TrackerFontLabel.Text = "Name:" + TrackerFont.Name + " Size:" + TrackerFont.Size;
				}
			}
		}
		#endregion フォント選択ボタンを押した時の処理

		#region 背景カラー選択ボタンを押した時の処理
		/// <summary>
		/// 背景カラー選択ボタンを押した時の処理
		/// </summary>
		private void ChatBackColorBox_Click(object sender, System.EventArgs e)
		{
			// The dialog opens before the sender is checked, so every click shows it; the chosen
			// color is kept only as the clicked PictureBox's BackColor.
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.AllowFullOpen = true;	//オリジナルカラー作成は許可する
			colorDialog.ShowHelp = true;		//ヘルプボタンを表示する
				
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				// Each test is independent, and a sender that is not a PictureBox becomes null and
				// matches none of them.
				if (ChatFontColorBox == sender as PictureBox)
				{
					ChatFontColorBox.BackColor = colorDialog.Color;
				}

				if (ChatBackColorBox == sender as PictureBox)
				{
					ChatBackColorBox.BackColor = colorDialog.Color;
				}

				if (UserListBackColorBox == sender as PictureBox)
				{
					UserListBackColorBox.BackColor = colorDialog.Color;
				}

				if (PMFontColorBox == sender as PictureBox)
				{
					PMFontColorBox.BackColor = colorDialog.Color;
				}

				if (PMBackColorBox == sender as PictureBox)
				{
					PMBackColorBox.BackColor = colorDialog.Color;
				}

				if (ChatUserColorBox == sender as PictureBox)
				{
					ChatUserColorBox.BackColor = colorDialog.Color;
				}

				if (NewsFontColorBox == sender as PictureBox)
				{
					NewsFontColorBox.BackColor = colorDialog.Color;
				}

				if (NewsBackColorBox == sender as PictureBox)
				{
					NewsBackColorBox.BackColor = colorDialog.Color;
				}

				if (FileFontColorBox == sender as PictureBox)
				{
					FileFontColorBox.BackColor = colorDialog.Color;
				}

				if (FileBackColorBox == sender as PictureBox)
				{
					FileBackColorBox.BackColor = colorDialog.Color;
				}

				if (TrackerFontColorBox == sender as PictureBox)
				{
					TrackerFontColorBox.BackColor = colorDialog.Color;
				}

				if (TrackerBackColorBox == sender as PictureBox)
				{
					TrackerBackColorBox.BackColor = colorDialog.Color;
				}

				if (ChatTimeColor == sender as PictureBox)
				{
					ChatTimeColor.BackColor = colorDialog.Color;
				}

				if (ChatOptionColor == sender as PictureBox)
				{
					ChatOptionColor.BackColor = colorDialog.Color;
				}

				if (UserLoginColor == sender as PictureBox)
				{
					UserLoginColor.BackColor = colorDialog.Color;
				}

				if (UserLogOutColor == sender as PictureBox)
				{
					UserLogOutColor.BackColor = colorDialog.Color;
				}

				if (UserNameChangeColor == sender as PictureBox)
				{
					UserNameChangeColor.BackColor = colorDialog.Color;
				}

				if (TNewsQouteColorBox == sender as PictureBox)
				{
					TNewsQouteColorBox.BackColor = colorDialog.Color;
				}
				if(AdminActiveColorBox == sender as PictureBox)
				{
					AdminActiveColorBox.BackColor = colorDialog.Color;
				}
				if(AdminIdleColorBox == sender as PictureBox)
				{
					AdminIdleColorBox.BackColor = colorDialog.Color;
				}
				if(CanKickActiveColorBox == sender as PictureBox)
				{
					CanKickActiveColorBox.BackColor = colorDialog.Color;
				}
				if(CanKickIdleBox == sender as PictureBox)
				{
					CanKickIdleBox.BackColor = colorDialog.Color;
				}
				if(GuestActiveColorBox == sender as PictureBox)
				{
					GuestActiveColorBox.BackColor = colorDialog.Color;
				}
				if(GuestIdleColorBox == sender as PictureBox)
				{
					GuestIdleColorBox.BackColor = colorDialog.Color;
				}
			}
		}
		#endregion 背景カラー選択ボタンを押した時の処理

		#region キャンセルボタンを押した時の処理
		/// <summary>
		/// キャンセルボタンを押した時の処理
		/// </summary>
		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion キャンセルボタンを押した時の処理

		#region フォルダ参照ボタンを押した時の処理
		/// <summary>
		/// フォルダ参照ボタンを押した時の処理
		/// </summary>
		private void FolderBtn_Click(object sender, System.EventArgs e)
		{
			// These flags restrict the choice to file-system folders and show the newer, resizable
			// dialog with an edit box whose typed entry is validated.
			Win32API.ShellFolderBrowser FolderBrowser = new Win32API.ShellFolderBrowser();
			Win32API.BrowseFlags flags = Win32API.BrowseFlags.ReturnOnlyFSDirs |			//フォルダーのみをファイルシステムのディレクトリへの場所を戻す。
									  Win32API.BrowseFlags.ShowStatusText |					//ステータス表示を含むダイアログボックスを返します。 呼び出し側はコールバック関数を提供しなければならない。
									  Win32API.BrowseFlags.EditBox |						//編集ボックスをダイアログボックスの上部に表示します。
									  Win32API.BrowseFlags.Validate |						//ユーザーがエディットコントロールへ入力したアイテムを確認します。
									  Win32API.BrowseFlags.NewDialogStyle;					//サイズ変更やエディットコントロールを備えたダイアログボックスを表示します。
			FolderBrowser.BrowseFlags = flags;
			FolderBrowser.Title = "フォルダーを選択してください。";
			// A false result means the user cancelled, and no text box changes.
			if (FolderBrowser.ShowDialog(this))
			{
				string newPath = FolderBrowser.FolderPath;
				// An empty path is replaced by the relative current-directory path ".\".
				if (newPath.Equals(""))
				{
					newPath = @".\";
				}
				// The clicked button decides which of the three folder boxes receives the path.
				if (sender as Button == DownFolderBtn)
				{
					DownFolderBox.Text = newPath;
				}
				if (sender as Button == BookmarkFolderBtn)
				{
					FavoriteFolderBox.Text = newPath;
				}
				if(sender as Button == LogFolderBtn)
				{
					LogFolderBox.Text = newPath;
				}
			}
		}
		#endregion フォルダ参照ボタンを押した時の処理

		#region PlaySoundCheckのチェック状態が変化した時の処理
		/// <summary>
		/// PlaySoundCheckのチェック状態が変化した時の処理
		/// </summary>
		private void PlaySoundCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// The eight sound options follow the master checkbox's Enabled state only; their own
			// Checked values are kept.
			if (PlaySoundCheck.Checked)
			{
				ChatSoundCheck.Enabled = true;
				TransferCompSoundCheck.Enabled = true;
				PMSoundCheck.Enabled = true;
				LoginSoundCheck.Enabled = true;
				LogOutSoundCheck.Enabled = true;
				NewsPostSoundCheck.Enabled = true;
				PCInviteSoundCheck.Enabled = true;
				OnLoginSoundCheck.Enabled = true;
			}
			else
			{
				ChatSoundCheck.Enabled = false;
				TransferCompSoundCheck.Enabled = false;
				PMSoundCheck.Enabled = false;
				LoginSoundCheck.Enabled = false;
				LogOutSoundCheck.Enabled = false;
				NewsPostSoundCheck.Enabled = false;
				PCInviteSoundCheck.Enabled = false;
				OnLoginSoundCheck.Enabled = false;
			}
		}
		#endregion PlaySoundCheckのチェック状態が変化した時の処理

		#region アイコン番号が変更されたときの処理
		private void IconNumberBox_ValueChanged(object sender, System.EventArgs e)
		{
			// The old preview is detached from IconViewBox before it is disposed, so the box is
			// never left holding a disposed bitmap.
			if (newIcon != null)
			{
				IconViewBox.BackgroundImage = null;
				newIcon.Dispose();
			}

			int newOffset;
			// NumberToIcon also returns the scroll offset for this number; on a null result the
			// preview stays cleared and the scroll bar is not moved.
			newIcon = icon.NumberToIcon((int)IconNumberBox.Value, out newOffset);
			if (newIcon != null)
			{
				// ScrollBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum;
				// that is swallowed so the preview still draws. Setting it raises
				// IconScrollBar_ValueChanged, which writes the same number back, and NumericUpDown
				// raises ValueChanged only on a real change, so the exchange stops there.
				try
				{
					IconScrollBar.Value = newOffset;
				}
				catch (Exception) {}
				// DrawIcon sets IconNumberBox.Value to the number it already holds, so this
				// handler is not re-entered.
				DrawIcon(newIcon, (int)IconNumberBox.Value);
			}
		}
		#endregion


		#region チャットフラッシュバーを光らせるチェック状態が変化した時の処理
		/// <summary>
		/// チャットフラッシュバーを光らせるチェック状態が変化した時の処理
		/// </summary>
		private void FlashBarCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// The seven flash options are enabled or disabled together, following the master
			// checkbox; their checked states are untouched.
			if (FlashBarCheck.Checked)
			{
				OnChatFlashCheck.Enabled = true;
				OnFileFlashCheck.Enabled = true;
				OnMsgFlashCheck.Enabled = true;
				OnUserLoginFlashCheck.Enabled = true;
				OnUserLogOutCheck.Enabled = true;
				OnNewsPostFlashCheck.Enabled = true;
				PCInviteFlashCheck.Enabled = true;
			}
			else
			{
				OnChatFlashCheck.Enabled = false;
				OnFileFlashCheck.Enabled = false;
				OnMsgFlashCheck.Enabled = false;
				OnUserLoginFlashCheck.Enabled = false;
				OnUserLogOutCheck.Enabled = false;
				OnNewsPostFlashCheck.Enabled = false;
				PCInviteFlashCheck.Enabled = false;
			}
		}
		#endregion チャットフラッシュバーを光らせるチェック状態が変化した時の処理

		#region アップロード終了時のバッファ書きだし用テキストボックスのキーが押された時の処理
		/// <summary>
		/// アップロード終了時のバッファ書きだし用テキストボックスのキーが押された時の処理
		/// </summary>
		private void UploadBufferBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData includes modifiers, so only exactly Ctrl+F12 matches (Ctrl+Shift+F12 does
			// not); nothing in this class makes the box read-only again.
			if (e.KeyData == (Keys.Control | Keys.F12))
			{
				UploadBufferBox.ReadOnly = false;
			}
		}
		#endregion アップロード終了時のバッファ書きだし用テキストボックスのキーが押された時の処理

		#region SettingFormが閉じられる時の処理
		private void SettingForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Failures while disposing or collecting are ignored, so the list clearing and
				// RemoveAllItems below still run.
				if (newIcon != null)
				{
					newIcon.Dispose();
				}
				GC.Collect();
			}
			catch (Exception) {}
			// This disposes every list item's bitmap as well as emptying the list.
			ClearIconViewList();
			soundActionControl.RemoveAllItems();
		}
		#endregion

		#region IconViewボタンが押された時の処理
		private void IconViewBtn_Click(object sender, System.EventArgs e)
		{
			// The page starts at the scroll bar's current offset, so the list opens at the icon
			// now selected.
			panel2.Visible = true;
			DrawIconViewList(IconScrollBar.Value);
		}
		#endregion

		#region IconViewListのMeasureItem
		/// <summary>
		/// IconViewListのMeasureItem
		/// </summary>
		private void IconViewList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			try
			{
				// Index -1 is skipped; the image height plus 4 leaves 2 pixels above and below,
				// matching the Y + 2 used in DrawItem. On an exception the default height is kept.
				if (e.Index != -1)
				{
					e.ItemHeight = ((IconItem)IconViewList.Items[e.Index]).Image.Height + 4;
				}
			}
			catch (Exception) {}
		}
		#endregion IconViewListのMeasureItem

		#region IconViewListのDrawItem
		/// <summary>
		/// IconViewListのDrawItem
		/// </summary>
		private void IconViewList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				if (e.Index != -1)
				{
					// Layout: the background is drawn first, then a 35-pixel number column at X +
					// 8, with the image starting at X + 43.
					e.Graphics.FillRectangle(backBrush, e.Bounds);
					bool Selected = ((int)e.State & (int)DrawItemState.Selected) == (int)DrawItemState.Selected;

					e.Graphics.FillRectangle(numberBackBrush, e.Bounds.X + 8, e.Bounds.Y + 2, 35, ((IconItem)IconViewList.Items[e.Index]).Image.Height);
					e.Graphics.DrawImage(((IconItem)IconViewList.Items[e.Index]).Image, e.Bounds.X + 35 + 8, e.Bounds.Y + 2, ((IconItem)IconViewList.Items[e.Index]).Image.Width, ((IconItem)IconViewList.Items[e.Index]).Image.Height);

					if (Selected)
					{
						// The selection overlay is painted over the image, and its width is
						// written as e.Bounds.X + 282.
						e.Graphics.FillRectangle(brush, e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.X + 35 + 8 + 235 + 4, e.Bounds.Height - 4);
						e.Graphics.DrawRectangle(selectedPen, e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.X + 35 + 8 + 235 + 4, e.Bounds.Height - 4);
					}
					// The number is drawn last so it stays on top, centred vertically: with Y 0,
					// height 36 and font height 12 it is drawn at y = 18 - 6 = 12.
					e.Graphics.DrawString(((IconItem)IconViewList.Items[e.Index]).Number.ToString(), iconNumberFont, numberBrush, e.Bounds.X + 1 + 8, (e.Bounds.Y + e.Bounds.Height / 2 - iconNumberFont.Height / 2));
				}
			}
			catch (Exception) {}
		}
		#endregion IconViewListのDrawItem

		#region IconViewListを表示
		/// <summary>
		/// IconViewListを表示
		/// </summary>
		private void DrawIconViewList(int offset)
		{
			try
			{
				// This local array hides the form's newIcon field inside this method. Up to
				// viewCount items are built starting at offset, and a number of 0 from
				// OffsetToIconNumber ends the run, leaving the remaining slots null.
				viewCount = (int)ViewCountBox.Value;
				IconItem[] newIcon = new IconItem[viewCount];

				IconItem tmpItem = null;
				for (int i = 0; i < newIcon.Length; i++)
				{
					tmpItem = new IconItem();
					tmpItem.Number = icon.OffsetToIconNumber(offset + i);
					if (tmpItem.Number == 0)
					{
						break;
					}

					tmpItem.Image = icon.NumberToIcon(tmpItem.Number);
					// Each item keeps its offset so the paging buttons can continue from the first
					// or last item shown.
					tmpItem.Offset = offset + i;
					newIcon[i] = tmpItem;
				}
				// The new bitmaps are built before the old items are cleared and disposed, and
				// BeginUpdate/EndUpdate batch the redraw into one.
				IconViewList.BeginUpdate();
				ClearIconViewList();
				for (int i = 0; i < newIcon.Length; i++)
				{
					if (newIcon[i] == null)
					{
						break;
					}
					IconViewList.Items.Add(newIcon[i]);
				}
				IconViewList.EndUpdate();

				// A page with fewer items than slots means the run ended, so Next is disabled.
				if (IconViewList.Items.Count < newIcon.Length)
				{
					NextBtn.Enabled = false;
				}
				else
				{
					NextBtn.Enabled = true;
				}

				if (IconViewList.Items.Count < 1)
				{
					NextBtn.Enabled = false;
					BackBtn.Enabled = false;
					return;
				}

				// Next is also disabled when the last item reaches the final offset, IconCount -
				// 1.
				if (((IconItem)IconViewList.Items[IconViewList.Items.Count - 1]).Offset >= icon.IconCount - 1)
				{
					NextBtn.Enabled = false;
				}

				// Back is disabled only on the page that starts at offset 0.
				if (newIcon[0].Offset == 0)
				{
					BackBtn.Enabled = false;
					NextBtn.Enabled = true;
				}
				else
				{
					BackBtn.Enabled = true;
				}
			}
			catch (Exception) {}
		}
		#endregion IconViewListを表示

		private void DrawIcon(Bitmap newIcon, int IconNumber)
		{
			try
			{
				IconViewBox.BackgroundImage = null;
				IconViewBox.Refresh();
				IconViewBox.Height = newIcon.Height;
				// Wide bitmaps are shown at a fixed width: a 500-pixel-wide icon gets a 230-pixel
				// box, and a 300-pixel one gets 300.
				if (newIcon.Width > 400)
				{
					IconViewBox.Width = 230;
				}
				else
				{
					IconViewBox.Width = newIcon.Width;
				}
				// When called from IconNumberBox_ValueChanged this is already the box's value, so
				// no event fires; an out-of-range value throws, is caught, and the preview stays
				// empty.
				IconNumberBox.Value = IconNumber;

				IconViewBox.BackgroundImage = newIcon;
			}
			catch (Exception) {}
		}

		#region toolBar1_ButtonClick
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				// The toolbar buttons are told apart by their index: 0 pages back, 1 pages
				// forward, 3 jumps to the start and 4 to the end; index 2 has no case.
				switch (toolBar1.Buttons.IndexOf(e.Button))
				{
					case 0:
						// For example, a first offset of 5 with viewCount 10 gives -5, which is
						// clamped to 0.
						int newOffset = ((IconItem)IconViewList.Items[0]).Offset - viewCount;
						if (newOffset < 0)
						{
							newOffset = 0;
							BackBtn.Enabled = false;
						}
						DrawIconViewList(newOffset);
						break;

					case 1:
						// The next page starts just after the last item; with an empty list the
						// indexing throws and is swallowed.
						DrawIconViewList(((IconItem)IconViewList.Items[IconViewList.Items.Count - 1]).Offset + 1);
						break;

					case 3:
						DrawIconViewList(0);
						break;

					case 4:
						// Starting at IconCount - 1 shows only the final icon.
						DrawIconViewList(icon.IconCount - 1);
						break;
				}
			}
			catch (Exception) {}
		}
		#endregion

		#region IconScrollBar_ValueChanged
		private void IconScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The new value raises IconNumberBox_ValueChanged, which loads the preview; a
				// number outside the NumericUpDown range throws and is ignored.
				IconNumberBox.Value = icon.OffsetToIconNumber(IconScrollBar.Value);
			}
			catch (Exception) {}
		}
		#endregion

		#region IconViewList_SelectedIndexChanged
		private void IconViewList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (IconViewList.SelectedIndex == -1)
			{
				return;
			}

			// Setting the number box triggers the preview update through its ValueChanged handler.
			IconNumberBox.Value = ((IconItem)IconViewList.SelectedItem).Number;
		}
		#endregion

		#region ViewCountBox_ValueChanged
		private void ViewCountBox_ValueChanged(object sender, System.EventArgs e)
		{
			// The new count takes effect on the next DrawIconViewList call, which also reads
			// ViewCountBox directly.
			viewCount = (int)ViewCountBox.Value;
		}
		#endregion

		#region ClearIconViewList
		private void ClearIconViewList()
		{
			// The list items hold their own bitmaps, so each is disposed before Clear drops the
			// references.
			if (IconViewList.Items.Count > 0)
			{
				IconItem tmp = null;
				//全てのアイコンを消す
				for (int i = 0; i < IconViewList.Items.Count; i++)
				{
					tmp = (IconItem)IconViewList.Items[i];
					tmp.Image.Dispose();
				}
			}
			IconViewList.Items.Clear();
		}
		#endregion

		#region EncDefBtn_Click
		private void EncDefBtn_Click(object sender, System.EventArgs e)
		{
			// This selects the first entry; in a multi-selection list it adds to the existing
			// selection rather than replacing it.
			encListBox.SetSelected(0, true);
		}
		#endregion

		#region IconItemクラス
		/// <summary>
		/// A list entry holding an icon bitmap, its number and its offset; ToString returns the
		/// number, which ListBox uses as the item's text.
		/// </summary>
		public class IconItem
		{
			private int number;
			private int offset;
			private Bitmap image = null;

			public IconItem(Bitmap image, int number)
			{
				this.image = image;
				this.number = number;
			}

			public IconItem()
			{
			}

			public Bitmap Image
			{
				get
				{
					return image;
				}
				set
				{
					image = value;
				}
			}

			public int Number
			{
				get
				{
					return number;
				}
				set
				{
					number = value;
				}
			}

			public int Offset
			{
				get
				{
					return offset;
				}
				set
				{
					offset = value;
				}
			}

			public override string ToString()
			{
				return number.ToString();
			}
		}
		#endregion
	}
}
