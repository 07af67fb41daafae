<?xml version="1.0" encoding="utf-8"?>
<!-- Adresář Pohody jako zákazníci InShopu (Customer.xml). Adresa jde do kontaktní, nebo fakturační
     adresy subjektu zákazníka podle nastavení AddressFromTo. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lAdb="http://www.stormware.cz/schema/version_2/list_addBook.xsd"
  xmlns:adb="http://www.stormware.cz/schema/version_2/addressbook.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lAdb adb typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <DATA Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:apply-templates select="rsp:responsePack/rsp:responsePackItem/lAdb:listAddressBook/lAdb:addressbook/adb:addressbookHeader" />
    </DATA>
  </xsl:template>
  <xsl:template match="adb:addressbookHeader">
    <xsl:variable name="address" select="adb:identity/typ:address" />
    <xsl:variable name="name" select="normalize-space($address/typ:name)" />
    <!-- záznam už propojený se zákazníkem obchodu si ponechá jeho uživatelské jméno -->
    <xsl:variable name="linked" select="ext:ExistsExternalID(string(adb:id))" />
    <CUSTOMER UniqueID="{ext:TranslateExternalID(string(adb:id))}">
      <xsl:if test="not($linked)">
        <USERNAME><xsl:value-of select="ext:GenerateUserName(string(adb:id), string(adb:email))" /></USERNAME>
      </xsl:if>
      <xsl:variable name="addressElement">
        <xsl:choose>
          <xsl:when test="ext:IsAddressInvoiceAddress()">INVOICEADDRESSOBJECT</xsl:when>
          <xsl:otherwise>CONTACTADDRESSOBJECT</xsl:otherwise>
        </xsl:choose>
      </xsl:variable>
      <SUBJECTOBJECT><xsl:element name="{$addressElement}">
        <FIRMNAME><xsl:value-of select="$address/typ:company" /></FIRMNAME>
        <xsl:if test="contains($name, ' ')">
          <FIRSTNAME><xsl:value-of select="substring-before($name, ' ')" /></FIRSTNAME>
        </xsl:if>
        <SURNAME><xsl:value-of select="normalize-space(ext:GetSurname($name))" /></SURNAME>
        <STREET><xsl:value-of select="ext:GetStreetName(string($address/typ:street))" /></STREET>
        <STREETNO><xsl:value-of select="ext:GetStreetNumber(string($address/typ:street))" /></STREETNO>
        <CITY><xsl:value-of select="$address/typ:city" /></CITY>
        <ZIPCODE><xsl:value-of select="$address/typ:zip" /></ZIPCODE>
        <COMPANYID><xsl:value-of select="$address/typ:ico" /></COMPANYID>
        <TAXID><xsl:value-of select="$address/typ:dic" /></TAXID>
        <EMAIL><xsl:value-of select="adb:email" /></EMAIL>
        <PHONE><xsl:value-of select="adb:phone" /></PHONE>
        <CELLPHONE><xsl:value-of select="adb:mobil" /></CELLPHONE>
      </xsl:element></SUBJECTOBJECT>
    </CUSTOMER>
  </xsl:template>
</xsl:stylesheet>
