// A stand-in for the chat/file server the client talks to: flat news (kept in <data>/news.txt)
// and threaded news (folders, groups and articles, kept in memory).
using System;
using System.Collections.Generic;
using System.IO;

namespace BradServer
{
	/// <summary>A news folder, or a group (IsGroup) holding articles.</summary>
	class Bundle
	{
		public string Name;
		public bool IsGroup;
		public List<Bundle> Kids = new List<Bundle>();
		public List<Article> Articles = new List<Article>();
		public int NextId = 1;
	}

	class Article
	{
		public int Id, Parent;
		public string Title, Poster, Text;
		public DateTime Time;
	}

	static partial class Srv
	{
		static string news = "";
		static Bundle newsRoot = new Bundle();
		static string NewsFile { get { return Path.Combine(DataDir, "news.txt"); } }

		static void LoadNews()
		{
			if (File.Exists(NewsFile)) news = File.ReadAllText(NewsFile);
		}

		static void News(User u, Tx t, Tx r)
		{
			switch (t.Type)
			{
				case 101:
					Need(u, 20);
					r.Add(101, news);
					break;
				case 103:	// post: put on top and sent to everyone as 102
				{
					Need(u, 21);
					string post = "From " + u.Nick + " (" + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "):\r\r"
						+ (t.Str(101) ?? "") + "\r" + new string('_', 58) + "\r";
					news = post + news;
					File.WriteAllText(NewsFile, news);
					Cast(Listed(), new Tx(102).Add(101, post));
					break;
				}
				case 370:	// folders and groups under the path (325), each a field 323
					Need(u, 20);
					foreach (Bundle k in Walk(t.Get(325), false).Kids)
					{
						MemoryStream m = new MemoryStream();
						W.Put(m, k.IsGroup ? 3 : 2, 2);
						W.Put(m, k.IsGroup ? k.Articles.Count : k.Kids.Count, 2);
						if (k.IsGroup) W.Bytes(m, new byte[24]);	// guid, add and delete serials
						W.PStr(m, k.Name);
						r.Add(323, m.ToArray());
					}
					break;
				case 371:	// the group's article list, one field 321
				{
					Need(u, 20);
					Bundle g = Walk(t.Get(325), true);
					MemoryStream m = new MemoryStream();
					W.Put(m, 0, 4);
					W.Put(m, g.Articles.Count, 4);
					W.PStr(m, g.Name);
					W.PStr(m, "");
					foreach (Article a in g.Articles)
					{
						W.Put(m, a.Id, 4);
						W.Bytes(m, W.Date(a.Time));
						W.Put(m, a.Parent, 4);
						W.Put(m, 0, 4);
						W.Put(m, 1, 2);
						W.PStr(m, a.Title);
						W.PStr(m, a.Poster);
						W.PStr(m, "text/plain");
						W.Put(m, Enc.GetByteCount(a.Text), 2);
					}
					r.Add(321, m.ToArray());
					break;
				}
				case 400:
				{
					Need(u, 20);
					Bundle g = Walk(t.Get(325), true);
					Article a = ArticleOf(g, t.Int(326, 0));
					int i = g.Articles.IndexOf(a);
					Article child = g.Articles.Find(c => c.Parent == a.Id);
					r.Add(328, a.Title).Add(329, a.Poster).Add(330, W.Date(a.Time))
						.Add32(331, i > 0 ? g.Articles[i - 1].Id : 0).Add32(332, i + 1 < g.Articles.Count ? g.Articles[i + 1].Id : 0)
						.Add32(335, a.Parent).Add32(336, child == null ? 0 : child.Id).Add(327, "text/plain").Add(333, a.Text);
					break;
				}
				case 381:	// new folder (name 201)
				case 382:	// new group (name 322)
				{
					Need(u, t.Type == 381 ? 36 : 34);
					Bundle b = Walk(t.Get(325), false);
					string name = t.Str(t.Type == 381 ? 201 : 322) ?? "";
					if (name == "" || b.Kids.Exists(k => k.Name == name)) throw new Refuse("その名前は使えません。");
					b.Kids.Add(new Bundle { Name = name, IsGroup = t.Type == 382 });
					break;
				}
				case 380:	// delete the folder or group the path names
				{
					List<string> path = W.Path(t.Get(325));
					if (path.Count == 0) throw new Refuse("見つかりません。");
					Bundle parent = Walk(path.GetRange(0, path.Count - 1));
					Bundle b = parent.Kids.Find(k => k.Name == path[path.Count - 1]) ?? throw new Refuse("見つかりません。");
					Need(u, b.IsGroup ? 35 : 37);
					parent.Kids.Remove(b);
					break;
				}
				case 410:	// post (326 = 0) or reply (326 = the parent article)
				{
					Need(u, 21);
					Bundle g = Walk(t.Get(325), true);
					int parent = t.Int(326, 0);
					if (parent != 0) ArticleOf(g, parent);
					g.Articles.Add(new Article { Id = g.NextId++, Parent = parent, Title = t.Str(328) ?? "",
						Poster = u.Nick, Text = t.Str(333) ?? "", Time = DateTime.Now });
					break;
				}
				case 411:	// delete an article; 337 = 1 takes its replies too, else they move up
				{
					Need(u, 33);
					Bundle g = Walk(t.Get(325), true);
					Article a = ArticleOf(g, t.Int(326, 0));
					DeleteArticle(g, a, t.Int(337, 0) == 1);
					break;
				}
			}
		}

		static void DeleteArticle(Bundle g, Article a, bool replies)
		{
			g.Articles.Remove(a);
			foreach (Article c in g.Articles.FindAll(c => c.Parent == a.Id))
			{
				if (replies) DeleteArticle(g, c, true);
				else c.Parent = a.Parent;
			}
		}

		static Bundle Walk(byte[] path, bool group)
		{
			Bundle b = Walk(W.Path(path));
			if (b.IsGroup != group) throw new Refuse(group ? "グループではありません。" : "フォルダではありません。");
			return b;
		}

		static Bundle Walk(List<string> path)
		{
			Bundle b = newsRoot;
			foreach (string name in path)
				b = b.Kids.Find(k => k.Name == name) ?? throw new Refuse("見つかりません。");
			return b;
		}

		static Article ArticleOf(Bundle g, int id)
		{
			return g.Articles.Find(a => a.Id == id) ?? throw new Refuse("その記事はありません。");
		}
	}
}
