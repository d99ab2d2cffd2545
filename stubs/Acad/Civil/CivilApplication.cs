// Stand-in for Civil 3D's application services: the application class that the plug-in names.
namespace Autodesk.Civil.ApplicationServices
{
    public static partial class CivilApplication { }
}
