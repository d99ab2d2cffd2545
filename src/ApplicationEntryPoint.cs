/*
 * Lets AutoCAD call Menu.LoadMenu when it loads this assembly; shutdown does no work.
 */
using Autodesk.AutoCAD.Runtime;

namespace BelriRio
{
    public class ApplicationEntryPoint : IExtensionApplication
    {
        public void Initialize()
        {
            Menu.LoadMenu();
            return;
        }

        public void Terminate()
        {
            return;
        }
    }
}
