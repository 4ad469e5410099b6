using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using PWID.Interfaces;
using PWUtil5;

namespace PWBaseAddin.TopologyScan.Classes.Actions
{
    /// <summary>
    /// The XSL transformations of the drivers' FDT 1.2.1 and FDT 1.2 identification
    /// </summary>
    public static class clsActionScanFDT121
    {
        /// <summary>
        /// The protocol's FDT 1.2.1 XSL file in the host's XSL folder, "" when there is none.
        /// </summary>
        public static string GetFDT121XslTransformationFile(string protocolId, IHostSystemInformation systemInformation)
        {
            return XslFile(protocolId + "_FDT121.xsl", systemInformation);
        }

        /// <summary>
        /// The protocol's FDT 1.2 XSL file in the host's XSL folder, "" when there is none.
        /// </summary>
        public static string GetFDT12XslTransformationFile(string protocolId, IHostSystemInformation systemInformation)
        {
            return XslFile(protocolId + "_FDT12.xsl", systemInformation);
        }

        private static string XslFile(string name, IHostSystemInformation systemInformation)
        {
            string file = Path.Combine(systemInformation.XslPath, name);
            return File.Exists(file) ? file : "";
        }

        /// <summary>
        /// Transforms the XML with the XSL file; "" and the reason in <paramref name="error"/> when it fails.
        /// </summary>
        public static string TransformXml(string xslFile, string xml, ref string error)
        {
            try
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(xslFile);
                StringWriter result = new StringWriter();
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                    transform.Transform(reader, null, result);
                return result.ToString();
            }
            catch (Exception exc)
            {
                PWDebug.ShowException(exc);
                error = exc.Message;
                return "";
            }
        }
    }

    /// <summary>
    /// The state of an async action: its result, id and value
    /// </summary>
    public class ActionParameterResult<T>
    {
        public ActionParameterResult(object result, string id, T value)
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
