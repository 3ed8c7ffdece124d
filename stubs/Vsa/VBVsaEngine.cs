// A stand-in for Microsoft.VisualBasic.Vsa.VsaEngine (the Visual Basic .NET script engine): it
// hands the code items to Roslyn (Microsoft.CodeAnalysis.VisualBasic) with the reference items,
// declares the event sources as WithEvents variables and the AppGlobal items as module variables,
// and runs the assembly in memory with the site's instances bound to them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.Vsa;

namespace Microsoft.VisualBasic.Vsa
{
	public class VsaEngine : VsaEngineBase
	{
		/// <summary>The module that holds the AppGlobal items.</summary>
		private const string GlobalModule = "VsaAppGlobals";

		protected override string DefaultSource(string name)
		{
			return "Module " + name + "\r\nEnd Module\r\n";
		}

		public override bool Compile()
		{
			image = null;
			assembly = null;
			string runtimeDir = Path.GetDirectoryName(typeof(object).Assembly.Location);
			// The language's own runtime comes with every compile, imported (vbCrLf, MsgBox) as in a VB project.
			List<MetadataReference> references = new List<MetadataReference>();
			references.Add(MetadataReference.CreateFromFile(typeof(object).Assembly.Location));
			references.Add(MetadataReference.CreateFromFile(Path.Combine(runtimeDir, "Microsoft.VisualBasic.dll")));
			List<SyntaxTree> trees = new List<SyntaxTree>();
			StringBuilder declarations = new StringBuilder();
			StringBuilder globals = new StringBuilder();
			foreach(VsaItem item in items)
			{
				if(item is VsaReferenceItem)
				{
					string path = FindAssembly(((VsaReferenceItem)item).AssemblyName, runtimeDir);
					if(path == null)
					{
						ReportError(0, "参照アセンブリが見つかりません: " + ((VsaReferenceItem)item).AssemblyName);
						return false;
					}
					references.Add(MetadataReference.CreateFromFile(path));
				}
				else if(item is VsaCodeItem)
				{
					VsaCodeItem code = (VsaCodeItem)item;
					trees.Add(VisualBasicSyntaxTree.ParseText(code.SourceText, path: code.Name));
					if(code.EventSources.Count > 0)
					{
						declarations.Append("Partial Module ").Append(code.Name).Append("\r\n");
						foreach(string[] source in code.EventSources)
							declarations.Append("Public WithEvents ").Append(source[0]).Append(" As ").Append(source[1]).Append("\r\n");
						declarations.Append("End Module\r\n");
					}
				}
				else
				{
					globals.Append("Public ").Append(item.Name).Append(" As ").Append(((VsaGlobalItem)item).TypeString).Append("\r\n");
				}
			}
			if(globals.Length > 0)
				declarations.Append("Public Module ").Append(GlobalModule).Append("\r\n").Append(globals).Append("End Module\r\n");
			trees.Add(VisualBasicSyntaxTree.ParseText(declarations.ToString(), path: "(engine)"));

			VisualBasicCompilationOptions options = new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
				rootNamespace: RootNamespace ?? "", optionStrict: OptionStrict.Off,
				globalImports: new[] { GlobalImport.Parse("Microsoft.VisualBasic") });
			VisualBasicCompilation compilation = VisualBasicCompilation.Create(Name, trees, references, options);
			using(MemoryStream stream = new MemoryStream())
			{
				var result = compilation.Emit(stream);
				if(!result.Success)
				{
					foreach(Diagnostic d in result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error)
						.OrderBy(d => d.Location.SourceTree == trees[trees.Count - 1]).ThenBy(d => d.Location.SourceSpan.Start))
					{
						// Lines are counted in the code item; an error outside it has line 0.
						int line = d.Location.IsInSource && d.Location.SourceTree != trees[trees.Count - 1]
							? d.Location.GetLineSpan().StartLinePosition.Line + 1 : 0;
						if(!ReportError(line, d.Id + ": " + d.GetMessage()))
							break;
					}
					return false;
				}
				image = stream.ToArray();
			}
			return true;
		}

		/// <summary>
		/// Binds the globals and event sources to the site's instances; the code item's Handles
		/// clauses then receive their events.
		/// </summary>
		public override void Run()
		{
			base.Run();
			foreach(VsaItem item in items)
			{
				if(item is VsaGlobalItem)
					ModuleType(GlobalModule).GetField(item.Name).SetValue(null, Site.GetGlobalInstance(item.Name));
				else if(item is VsaCodeItem)
					foreach(string[] source in ((VsaCodeItem)item).EventSources)
						EventSource(item.Name, source[0]).SetValue(null, Site.GetEventSourceInstance(item.Name, source[0]), null);
			}
		}

		/// <summary>Unbinds the event sources, so no handler of this script is called any more.</summary>
		public override void Reset()
		{
			if(running)
				foreach(VsaItem item in items)
					if(item is VsaCodeItem)
						foreach(string[] source in ((VsaCodeItem)item).EventSources)
							EventSource(item.Name, source[0]).SetValue(null, null, null);
			base.Reset();
		}

		private Type ModuleType(string name)
		{
			return Assembly.GetType(string.IsNullOrEmpty(RootNamespace) ? name : RootNamespace + "." + name, true, true);
		}

		/// <summary>A WithEvents variable compiles to a property whose setter adds and removes the handlers.</summary>
		private PropertyInfo EventSource(string moduleName, string name)
		{
			return ModuleType(moduleName).GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.IgnoreCase);
		}

		/// <summary>
		/// A reference is a path, absolute or from the program's folder ('\' as on Windows), or a
		/// file of the framework's folder (System.dll), or else an assembly of that file name this
		/// process has loaded.
		/// </summary>
		private static string FindAssembly(string name, string runtimeDir)
		{
			string path = name.Replace('\\', Path.DirectorySeparatorChar);
			foreach(string candidate in new string[] { path, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path), Path.Combine(runtimeDir, path) })
				if(File.Exists(candidate))
					return candidate;
			string file = Path.GetFileName(path);
			foreach(Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
				if(!loaded.IsDynamic && loaded.Location != "" && string.Equals(Path.GetFileName(loaded.Location), file, StringComparison.OrdinalIgnoreCase))
					return loaded.Location;
			return null;
		}
	}
}
