using System.Collections.Generic;
using System.Linq;
using PWBaseAddin.TopologyScan.Classes;
using PWBaseAddin.TopologyScan.Interfaces;
using PWID.Enumerations;
using PWID.Interfaces;
using PWUtil5;

namespace PWBaseAddin
{
    /// <summary>
    /// Base of the add-ins: the host objects it is created with, the device assignments and the
    /// loaded language.
    /// </summary>
    public class clsPWAddin : IPACTwareDescriptor
    {
        public clsPWAddin(IHostUIKernel uiKernel, IHost pactware)
        {
            UIKernel = uiKernel;
            PACTware = pactware;
        }

        public IHostUIKernel UIKernel { get; }
        public IHost PACTware { get; }
        public clsDeviceAssignmentList DeviceAssignmentList { get; } = new clsDeviceAssignmentList();
        public clsLanguage Language { get; set; } = new clsLanguage();
    }

    /// <summary>
    /// The topology scan add-in that the host creates.
    /// </summary>
    public class clsTopologyScanAddin : clsPWAddin, IAddinTopologyExtension
    {
        public clsTopologyScanAddin(IHostUIKernel uiKernel, IHost pactware)
            : base(uiKernel, pactware)
        {
        }

        /// <summary>
        /// Lists all candidate drivers, not only those that match.
        /// </summary>
        public bool ShowAllDevices { get; set; }
    }

    /// <summary>
    /// The drivers saved for all devices of a type.
    /// </summary>
    public class clsDeviceAssignmentList
    {
        /// <summary>
        /// The saved drivers by the identifying values of their device type, as "MANUFACTURER=0x11;...".
        /// </summary>
        public Dictionary<string, IPACTwareCatalogueNode> Assignments { get; } = new Dictionary<string, IPACTwareCatalogueNode>();

        /// <summary>
        /// Saves the driver for all devices with the same identifying values (semantic id other
        /// than NONE); it replaces an earlier one for them.
        /// </summary>
        public void AddDeviceAssignment(clsCatalogueMatch match, clsSemanticIdList semanticIdList)
        {
            IEnumerable<clsSemanticId> ids = semanticIdList.List.Where(value => value.SemanticId != enumSemanticId.NONE).OrderBy(value => value.SemanticId);
            Assignments[string.Join(";", ids.Select(value => value.SemanticId + "=" + value.DisplayValue))] = match.CatalogueNode;
        }
    }

    public static class AsyncActionHelper
    {
        /// <summary>
        /// Shows the add-in's window through the host and returns when it is closed.
        /// </summary>
        public static void ShowModalWindow(IHostUIKernel uiKernel, IPACTwareDescriptor addin, PACTwareEnumUserinterfaceType type, string command, object parameter)
        {
            uiKernel.EndShowUserInterface(uiKernel.BeginShowUserInterface(addin, type, command, parameter, null, null));
        }
    }
}

namespace PWBaseAddin.TopologyScan.Interfaces
{
    public interface IAddinTopologyExtension
    {
        bool ShowAllDevices { get; }
    }
}
