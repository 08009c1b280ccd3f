using UnityEngine;

public partial class CompiledScriptsGame : CompiledScriptsBase {
    /// <summary>
    /// Empty body; the base class's parameterless constructor still runs first.
    /// </summary>
    public CompiledScriptsGame() {
    }
}
