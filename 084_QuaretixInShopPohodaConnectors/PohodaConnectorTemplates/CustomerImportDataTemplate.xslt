<?xml version="1.0" encoding="utf-8"?>
<!-- Adresář Pohody jako zákazníci InShopu (Customer.xml). Adresa jde do kontaktní, nebo fakturační
     adresy podle nastavení AddressFromTo. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lAdb="http://www.stormware.cz/schema/version_2/list_addBook.xsd"
  xmlns:adb="http://www.stormware.cz/schema/version_2/addressbook.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lAdb adb typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <CUSTOMERLIST Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:apply-templates select="rsp:responsePack/rsp:responsePackItem/lAdb:listAddressBook/lAdb:addressbook/adb:addressbookHeader" />
    </CUSTOMERLIST>
  </xsl:template>
  <xsl:template match="adb:addressbookHeader">
    <xsl:variable name="address" select="adb:identity/typ:address" />
    <xsl:variable name="name" select="normalize-space($address/typ:name)" />
    <CUSTOMER ID="{ext:TranslateExternalID(string(adb:id))}" EXTERNALID="{adb:id}">
      <USERNAME><xsl:value-of select="ext:GenerateUserName(string(adb:id), string(adb:email))" /></USERNAME>
      <EMAIL><xsl:value-of select="adb:email" /></EMAIL>
      <xsl:variable name="addressElement">
        <xsl:choose>
          <xsl:when test="ext:IsAddressInvoiceAddress()">INVOICEADDRESS</xsl:when>
          <xsl:otherwise>CONTACTADDRESS</xsl:otherwise>
        </xsl:choose>
      </xsl:variable>
      <xsl:element name="{$addressElement}">
        <FIRMNAME><xsl:value-of select="$address/typ:company" /></FIRMNAME>
        <xsl:if test="contains($name, ' ')">
          <FIRSTNAME><xsl:value-of select="substring-before($name, ' ')" /></FIRSTNAME>
        </xsl:if>
        <SURNAME><xsl:value-of select="normalize-space(ext:GetSurname($name))" /></SURNAME>
        <STREET><xsl:value-of select="ext:GetStreetName(string($address/typ:street))" /></STREET>
        <STREETNO><xsl:value-of select="ext:GetStreetNumber(string($address/typ:street))" /></STREETNO>
        <CITY><xsl:value-of select="$address/typ:city" /></CITY>
        <ZIPCODE><xsl:value-of select="$address/typ:zip" /></ZIPCODE>
        <ICO><xsl:value-of select="$address/typ:ico" /></ICO>
        <DIC><xsl:value-of select="$address/typ:dic" /></DIC>
        <EMAIL><xsl:value-of select="adb:email" /></EMAIL>
        <PHONE><xsl:value-of select="adb:phone" /></PHONE>
        <CELLPHONE><xsl:value-of select="adb:mobil" /></CELLPHONE>
      </xsl:element>
    </CUSTOMER>
  </xsl:template>
</xsl:stylesheet>
