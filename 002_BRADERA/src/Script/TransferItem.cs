/*
 * Wraps one row of the file transfer window's list so scripts can read its columns and control
 * that transfer. Reads go straight to the row's sub-item text by column index, so values are
 * current and parsed on each access. Actions forward to the app's transfer form. Image indexes 0
 * to 5 are treated as downloads and higher ones as uploads.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace BRADERA.Script
{
	/// <summary>
    /// ファイル転送情報
    /// </summary>
	public sealed class TransferItem
    {
        private ListViewItem item;
        private App app;
        internal TransferItem( ListViewItem item, App app )
        {
            this.item = item;
            this.app = app;
        }

        /// <summary>
        /// 転送の状態
        /// </summary>
        public TransferState State
        {
            // The row's image index is cast to TransferState without a range check.
            get { return (TransferState)this.item.ImageIndex; }
        }
        
        /// <summary>
        /// ファイルの名前
        /// </summary>
        public string Name
        {
            // Column 0 (the item text) holds the file name.
            get { return this.item.Text; }
        }
        
        /// <summary>
        /// ファイルのサイズ
        /// </summary>
        public long Size
        {
            // Column 1 is parsed on every read; text that is not an integer makes long.Parse
            // throw.
            get { return long.Parse( this.item.SubItems[1].Text ); }
        }
        
        /// <summary>
        /// 転送の進捗状態
        /// </summary>
        public string ProgressState
        {
            get { return this.item.SubItems[2].Text; }
        }
        
        /// <summary>
        /// 転送速度
        /// </summary>
        public string Speed
        {
            get { return this.item.SubItems[3].Text; }
        }
        
        /// <summary>
        /// 経過時間
        /// </summary>
        public string LapsedTime
        {
            get { return this.item.SubItems[4].Text; }
        }
        
        /// <summary>
        /// 残り時間
        /// </summary>
        public string RemainingTime
        {
            get { return this.item.SubItems[5].Text; }
        }
        
        /// <summary>
        /// 再試行数
        /// </summary>
        public int TrialCount
        {
            // Column 6, also written as "0" by ForceStart; int.Parse throws on non-numeric text.
            get { return int.Parse( this.item.SubItems[6].Text ); }
        }
        
        /// <summary>
        /// ファイルの場所
        /// </summary>
        public string Path
        {
            // Column 7; OpenFile starts this path for uploads.
            get { return this.item.SubItems[7].Text; }
        }
        
        /// <summary>
        /// ファイルの保存先
        /// </summary>
        public string SaveFolder
        {
            // Column 8; OpenFile joins it with the name for downloads.
            get { return this.item.SubItems[8].Text; }
        }
        
        /// <summary>
        /// 転送モード
        /// </summary>
        public string WriteMode
        {
            get { return this.item.SubItems[9].Text; }
        }

        /// <summary>
        /// この転送を停止して、削除する
        /// </summary>
        public void Remove()
        {
            try
            {
                this.app.FiletransferForm.DisConnectTransfer( this.item );
                // Disconnects before removing the row; any exception from either step is ignored
                // and the row may stay.
                this.item.Remove();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// この転送を開始する
        /// </summary>
        public void Start()
        {
            // Prepares the row, then lets the form pick the next transfer to run.
            this.app.FiletransferForm.InitialStartTransfer( this.item );
            this.app.FiletransferForm.NextTransfer();
        }
        /// <summary>
        /// この転送を強制的に開始する
        /// </summary>
        public void ForceStart()
        {
            // Image index 5 or less, including -1 for no image, goes down the download path.
            if ( this.item.ImageIndex <= 5 )
            {
                this.item.SubItems[6].Text = "0";		// 再試行回数
                this.app.FiletransferForm.RequestDownLoad( this.item );
            }
            else
            {
                this.item.SubItems[6].Text = "0";		// 再試行回数
                // The upload path also resets column 9 to a single space before requesting the
                // upload.
                this.item.SubItems[9].Text = " ";
                this.app.FiletransferForm.RequestUPLoad( this.item );
            }
        }
        
        /// <summary>
        /// この転送を停止する
        /// </summary>
        public void Stop()
        {
            this.app.FiletransferForm.DisConnectTransfer( this.item );
        }

        /// <summary>
        /// 転送したファイルを開く
        /// </summary>
        public void OpenFile()
        {
            try
            {
                if ( this.item.ImageIndex <= 5 )
                {
                    // Builds the local path from column 8 and the name: folder "C:\Down" and name
                    // "a.txt" give "C:\Down\a.txt".
                    string filePath = this.SaveFolder + "\\" + this.item.Text;

                    //ダウンロードしたファイルを開く
                    Process.Start( filePath );
                }
                else
                {
                    // For uploads opens the local source path in column 7; Process.Start errors
                    // such as a missing file are ignored.
                    Process.Start( this.Path );
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
