/*
 * Downloads the page at BELREMEX_DownloadURI and decodes it with code page 932. It returns the
 * version given in the page's version META line when that differs from the running version, and
 * null otherwise.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace BRADERA.WEB
{
	public class VersionChecker
	{		
		protected App app;

		public VersionChecker(App app)
		{
			this.app=app;
		}

		public string CheckVersion()
		{
			string version=null;
			try
			{
				WebClient wc=new WebClient();
				byte[] data=wc.DownloadData(app.Setting.BELREMEX_DownloadURI);
				string res=Encoding.GetEncoding(932).GetString(data);
				StringReader sr=new StringReader(res);
				while(true)
				{
					string str=sr.ReadLine() ; 
					if (str != null)
					{
						if (str.IndexOf(VersionMetaName,0) >= 0)
						{
							// The version is the text after content=" up to the line's last quote:
							// <META name="version" content="1.2"> gives 1.2.
							int contentStarts = str.IndexOf(ContentMetaPropaty, 0);
								contentStarts += ContentMetaPropaty.Length;
								int contentEnds = str.LastIndexOf(MetaDelimiter);
								int MetaLen = contentEnds - contentStarts;
								version = str.Substring(contentStarts, MetaLen);
							}
							else
							{
								continue;
							}
							break;
						}
						else
						{
							// Reaching the end of the page without a matching line leaves version
							// null.
							break  ;
						}
				}
			}
			catch(Exception)
			{
				version=null;
			}
			if(version==null)
			{
				return null;
			}
			// This is an exact string compare, so any difference at all counts as new, not only a
			// higher version.
			if(!version.Equals(app.Setting.Version))
			{
				return version;
			}
			else
			{
				return null;
			}
		}


		private const string VersionMetaName="<META name=\"version\"";
		private const string ContentMetaPropaty="content=\"";
		private const string MetaDelimiter="\"";
	}
}
