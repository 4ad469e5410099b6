<?xml version="1.0" encoding="utf-8"?>
<!-- A driver's FDT 1.2.1 identification for the HART protocol to the DevId document -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:i="x-schema:DTMIdentSchema.xml" xmlns="x-schema:DTMDeviceTypeIdentSchema.xml" exclude-result-prefixes="i">
  <xsl:template match="/">
    <FDT><DeviceIdentifications><xsl:apply-templates select="i:FDT/i:DeviceIdentification"/></DeviceIdentifications></FDT>
  </xsl:template>
  <xsl:template match="*">
    <DeviceIdentification><xsl:apply-templates select="@*"/></DeviceIdentification>
  </xsl:template>
  <xsl:template match="@manufacturerId"><IdValue semanticId="MANUFACTURER" value="{.}"/></xsl:template>
  <xsl:template match="@deviceTypeId"><IdValue semanticId="DEVICETYPE" value="{.}"/></xsl:template>
  <xsl:template match="@deviceRevision"><IdValue semanticId="REVISION" value="{.}"/></xsl:template>
  <xsl:template match="@*"/>
</xsl:stylesheet>
