/*
 * Declares compiling source code into assembly bytes, returned together with a collection of
 * strings.
 */
using System;
using System.Collections.Generic;

namespace Engine.ScriptRunner.ScriptsProvider {
    public interface IScriptCompiler {
        Tuple<ICollection<string>, byte[]> GenerateAssemblyBytes ( string code );
    }
}
