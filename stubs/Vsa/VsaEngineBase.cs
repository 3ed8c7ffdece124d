// A stand-in for the engine side of Microsoft.Vsa: the items an engine holds and its state, shared
// by the Visual Basic engine (which compiles with Roslyn) and the JScript engine (which has no compiler).
using System;
using System.Collections;
using System.Reflection;

namespace Microsoft.Vsa
{
	public abstract class VsaEngineBase : IVsaEngine, IVsaItems
	{
		protected ArrayList items = new ArrayList();
		protected byte[] image;				// the compiled assembly
		protected Assembly assembly;
		protected bool running;

		public string RootMoniker { get; set; }
		public IVsaSite Site { get; set; }
		public string RootNamespace { get; set; }
		public string Name { get; set; }
		public bool GenerateDebugInfo { get; set; }
		public IVsaItems Items { get { return this; } }
		public bool IsCompiled { get { return image != null; } }
		public bool IsRunning { get { return running; } }

		public Assembly Assembly
		{
			get
			{
				if(assembly == null && image != null)
					assembly = Assembly.Load(image);
				return assembly;
			}
		}

		public void InitNew()
		{
			Close();
		}

		public IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag)
		{
			VsaItem item;
			if(itemType == VsaItemType.Code)
				item = new VsaCodeItem(name, itemFlag == VsaItemFlag.Module ? DefaultSource(name) : "");
			else if(itemType == VsaItemType.Reference)
				item = new VsaReferenceItem(name);
			else
				item = new VsaGlobalItem(name);
			items.Add(item);
			return item;
		}

		/// <summary>The source a new module code item starts with.</summary>
		protected abstract string DefaultSource(string name);

		public abstract bool Compile();

		public virtual void Run()
		{
			if(!IsCompiled)
				throw new InvalidOperationException("The engine holds no compiled script.");
			running = true;
		}

		public virtual void Reset()
		{
			running = false;
		}

		public void Close()
		{
			Reset();
			items.Clear();
			image = null;
			assembly = null;
		}

		/// <summary>Compiled assemblies are kept in memory only: there is no cache to revoke.</summary>
		public void RevokeCache()
		{
		}

		public void SaveCompiledState(out byte[] pe, out byte[] debugInfo)
		{
			pe = image;
			debugInfo = null;
		}

		/// <summary>Hands a compile error to the site; false when the site wants no more.</summary>
		protected bool ReportError(int line, string description)
		{
			return Site.OnCompilerError(new VsaError(line, description));
		}
	}

	internal class VsaItem : IVsaItem
	{
		public VsaItem(string name) { Name = name; }
		public string Name { get; private set; }
	}

	internal class VsaCodeItem : VsaItem, IVsaCodeItem
	{
		/// <summary>Event source names and their type names, in the order they were added.</summary>
		public readonly ArrayList EventSources = new ArrayList();

		public VsaCodeItem(string name, string source) : base(name) { SourceText = source; }
		public string SourceText { get; set; }

		public void AddEventSource(string eventSourceName, string eventSourceType)
		{
			EventSources.Add(new string[] { eventSourceName, eventSourceType });
		}
	}

	internal class VsaReferenceItem : VsaItem, IVsaReferenceItem
	{
		public VsaReferenceItem(string name) : base(name) { }
		public string AssemblyName { get; set; }
	}

	internal class VsaGlobalItem : VsaItem, IVsaGlobalItem
	{
		public VsaGlobalItem(string name) : base(name) { }
		public string TypeString { get; set; }
	}

	internal class VsaError : IVsaError
	{
		public VsaError(int line, string description) { Line = line; Description = description; }
		public int Line { get; private set; }
		public string Description { get; private set; }
	}
}
