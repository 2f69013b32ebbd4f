using System;

using System.CodeDom.Compiler;
using System.Reflection;
using System.Runtime.InteropServices;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.0.26.31022")]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)] static internal class ThisAssembly {
		internal const string AssemblyVersion = "0.6.0.0";
		internal const string AssemblyFileVersion = "0.6.6.62436";
		internal const string AssemblyInformationalVersion = "0.6.6+e4f34ab59c";
		internal const string AssemblyName = "PInvoke.Shell32";
		internal const string AssemblyTitle = "PInvoke.Shell32";
		internal const string AssemblyConfiguration = "Release";
		internal const string GitCommitId = "e4f34ab59cce7aec9cf3d174be9cddfb103bea65";
		internal const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100192578b5fee23e7d3f6a1b37bf9dd63d8acb2518a2bf9b7a6bbf42e0aebd685a3333b49f4e3611b31b13142cd1499f9336ed4b5de9d10b01d20dc05905dea0173d3b33c4ca71cd76108336a0fcd589169f46c03a8b65b3b8f66f70c1aa0b0451053c5c767d63e1aacb30c9aeebd83f306efff33c730998d17267bc100c88caac";
		internal const string PublicKeyToken = "9e300f9f87f04a7a";
		internal const string RootNamespace = "PInvoke";
		internal static readonly DateTime GitCommitDate = new DateTime(637066824720000000L, DateTimeKind.Utc);
}
