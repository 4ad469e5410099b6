<?xml version="1.0" encoding="utf-8"?>
<!-- A driver's FDT 1.2 device types (DtmInfo) for the HART protocol to the DevId document;
     each DtmDeviceType carries the attributes of the FDT 1.2.1 identification -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:i="x-schema:DTMInformationSchema.xml" xmlns="x-schema:DTMDeviceTypeIdentSchema.xml" exclude-result-prefixes="i">
  <xsl:import href="HART_FDT121.xsl"/>
  <xsl:template match="/">
    <FDT><DeviceIdentifications><xsl:apply-templates select="i:FDT/i:DtmInfo/i:DtmDeviceTypes/i:DtmDeviceType"/></DeviceIdentifications></FDT>
  </xsl:template>
</xsl:stylesheet>
