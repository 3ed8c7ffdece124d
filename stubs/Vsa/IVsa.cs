// A stand-in for the Microsoft.Vsa script engine interfaces (Microsoft.Vsa.dll), which no package
// registry serves and Mono lacks: only the members that BRADERA.Script calls or its site supplies.
using System;
using System.Reflection;

namespace Microsoft.Vsa
{
	/// <summary>The kinds of item an engine holds.</summary>
	public enum VsaItemType
	{
		Reference,
		AppGlobal,
		Code
	}

	/// <summary>How a code item is compiled: Module makes its default source a module of the item's name.</summary>
	public enum VsaItemFlag
	{
		None,
		Module
	}

	/// <summary>A script engine: items in, an assembly out.</summary>
	public interface IVsaEngine
	{
		string RootMoniker { get; set; }
		IVsaSite Site { get; set; }
		string RootNamespace { get; set; }
		string Name { get; set; }
		bool GenerateDebugInfo { get; set; }
		IVsaItems Items { get; }
		bool IsCompiled { get; }
		bool IsRunning { get; }
		Assembly Assembly { get; }
		void InitNew();
		bool Compile();
		void Run();
		void Reset();
		void Close();
		void RevokeCache();
		void SaveCompiledState(out byte[] pe, out byte[] debugInfo);
	}

	/// <summary>The host's side: the instances behind event sources and globals, and compile errors.</summary>
	public interface IVsaSite
	{
		object GetEventSourceInstance(string itemName, string eventSourceName);
		object GetGlobalInstance(string name);
		/// <summary>Returns false to stop at this error.</summary>
		bool OnCompilerError(IVsaError error);
	}

	public interface IVsaItems
	{
		IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag);
	}

	public interface IVsaItem
	{
		string Name { get; }
	}

	public interface IVsaCodeItem : IVsaItem
	{
		string SourceText { get; set; }
		/// <summary>Gives the code a WithEvents variable of this name and type, bound to the site's instance while running.</summary>
		void AddEventSource(string eventSourceName, string eventSourceType);
	}

	public interface IVsaReferenceItem : IVsaItem
	{
		string AssemblyName { get; set; }
	}

	public interface IVsaGlobalItem : IVsaItem
	{
		string TypeString { get; set; }
	}

	public interface IVsaError
	{
		/// <summary>1-based line in the code item's source.</summary>
		int Line { get; }
		string Description { get; }
	}
}
