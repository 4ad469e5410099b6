// Replacement for the host's interface library (PWID): the interfaces through which the host
// hands its objects to an add-in. Only the members that the add-in calls.
using System;
using System.Drawing;

namespace PWID.Enumerations
{
    public enum PACTwareEnumUserinterfaceType { NONE }
}

namespace PWID.Interfaces
{
    using PWID.Enumerations;

    /// <summary>An add-in loaded by the host.</summary>
    public interface IPACTwareDescriptor { }

    /// <summary>A node of the host's project.</summary>
    public interface IPACTwareProjectNode { }

    /// <summary>A device driver (DTM) of the host's catalogue.</summary>
    public interface IPACTwareCatalogueNode
    {
        string Name { get; }
        Image Icon { get; }
        /// <summary>The driver's FDT 1.2 device types: DtmDeviceType elements.</summary>
        string DeviceTypeId { get; }
    }

    public interface IPACTwareCatalogueNodeInfo
    {
        IAsyncResult BeginGetIdentificationInformation(string guid, string protocolId, AsyncCallback callback, object state);
        /// <summary>An FDT 1.2.1 identification string, or a ReadOnlyCollection of FDT 2 DeviceIdentInfo.</summary>
        object EndGetIdentificationInformation(IAsyncResult result);
    }

    /// <summary>The host itself.</summary>
    public interface IHost
    {
        string LocalMachineRegistryPath { get; }
    }

    public interface IHostSystemInformation
    {
        /// <summary>The folder holding the protocols' XSL transformation files.</summary>
        string XslPath { get; }
    }

    public interface IHostKernel
    {
        IAsyncResult BeginSetSelectedProjectNode(string id, IPACTwareProjectNode node, AsyncCallback callback, object state);
        bool EndSetSelectedProjectNode(IAsyncResult result);
        IPACTwareCatalogueNode SelectedCatalogueNode { get; }
    }

    public interface IHostUIKernel
    {
        /// <summary>The loaded add-in of that GUID, null when it is not loaded.</summary>
        IPACTwareDescriptor GetAddin(string guid);
        IHostKernel PACTwareKernel { get; }
        IHostSystemInformation SystemInformation { get; }
        IAsyncResult BeginShowUserInterface(IPACTwareDescriptor addin, PACTwareEnumUserinterfaceType type, string command, object parameter, AsyncCallback callback, object state);
        void EndShowUserInterface(IAsyncResult result);
    }
}
