using System;
using PWID.Interfaces;

namespace PWBaseAddin.TopologyScan.Classes.Actions
{
    /// <summary>
    /// The XSL transformations of the drivers' FDT 1.2.1 and FDT 1.2 identification
    /// </summary>
    public static class clsActionScanFDT121
    {
        public static string GetFDT121XslTransformationFile(string protocolId, IHostSystemInformation systemInformation)
        {
            throw new NotImplementedException();
        }

        public static string GetFDT12XslTransformationFile(string protocolId, IHostSystemInformation systemInformation)
        {
            throw new NotImplementedException();
        }

        public static string TransformXml(string xslFile, string xml, ref string error)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The state of an async action: its result, id and value
    /// </summary>
    public class ActionParameterResult1<T>
    {
        public ActionParameterResult1(object result, string id, T value)
        {
            Result = result;
            Id = id;
            Value = value;
        }

        public object Result { get; }
        public string Id { get; }
        public T Value { get; }
    }
}
