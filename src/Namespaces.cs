// Some files use FormBase, FormManager and ArrayUtil without importing their namespace;
// every file sees them.
global using bririlin.unity.form;
global using ArrayUtil = bririlin.unity.util.ArrayUtil;

// Namespaces that files name only in using lines.
namespace bririlin.unity.debug { }
namespace system { }
namespace common.math { }
namespace app { }
namespace unity { }
namespace game.model { }
