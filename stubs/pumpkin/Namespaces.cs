// Stand-in for the uniSWF namespaces that src/ imports but takes no type from (pumpkin.swf,
// .utils, .geom, .tween, .physics): a namespace exists only while it holds a type, so each holds
// one empty internal class.
namespace pumpkin.swf { internal static class Namespace { } }
namespace pumpkin.utils { internal static class Namespace { } }
namespace pumpkin.geom { internal static class Namespace { } }
namespace pumpkin.tween { internal static class Namespace { } }
namespace pumpkin.physics { internal static class Namespace { } }
