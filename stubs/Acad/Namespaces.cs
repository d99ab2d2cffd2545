// Stand-in for AutoCAD / Civil 3D: namespaces that the plug-in imports without using a type of them.
namespace Autodesk.AutoCAD.Internal { internal static class NamespaceAnchor { } }
namespace Autodesk.AutoCAD.Internal.Utility { internal static class NamespaceAnchor { } }
namespace Autodesk.AutoCAD.GraphicsSystem { internal static class NamespaceAnchor { } }
namespace Autodesk.AutoCAD.PlottingServices { internal static class NamespaceAnchor { } }
namespace Autodesk.AutoCAD.LayerManager { internal static class NamespaceAnchor { } }
namespace Autodesk.AeccXLand.Interop { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.Settings { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.DatabaseServices.Styles { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.Land.UI { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.Land.UI.Extension { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.Roadway.UI { internal static class NamespaceAnchor { } }
namespace Autodesk.Civil.Roadway.UI.Extension { internal static class NamespaceAnchor { } }
namespace Autodesk.Aec.Land { internal static class NamespaceAnchor { } }
namespace Autodesk.Aec.Roadway { internal static class NamespaceAnchor { } }
namespace Autodesk.Aec.Roadway.Base { internal static class NamespaceAnchor { } }
namespace Autodesk.Aec.PropertyData { internal static class NamespaceAnchor { } }
namespace Autodesk.AECC.Interop.Roadway { internal static class NamespaceAnchor { } }
