// Namespaces that the first commit names only in using lines.
namespace bririlin.unity.debug { }
