<?xml version="1.0" encoding="utf-8"?>
<!-- Řádek pohledu S5JET_SCS5_ViewZbozi do zboží obchodu. Cena je v Money S5 s DPH nebo bez ní podle
     typu cen e-shopu; obchod ji uloží jako koncovou cenu, sazbu DPH podle mapování sazeb modulu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <xsl:variable name="c" select="Columns/Column" />
    <xsl:variable name="price" select="number($c[@Name='Cena']/@Value)" />
    <xsl:variable name="rate" select="number($c[@Name='SazbaDPH']/@Value)" />
    <PRODUCT UniqueID="{ext:TranslateExternalID($c[@Name='ID']/@Value, 'Products')}">
      <xsl:value-of select="ext:ReportProgress()" />
      <CATALOGUENUMBER><xsl:value-of select="$c[@Name='Kod']/@Value" /></CATALOGUENUMBER>
      <NAME><xsl:value-of select="$c[@Name='Nazev']/@Value" /></NAME>
      <DESCRIPTION><xsl:value-of select="$c[@Name='Popis']/@Value" /></DESCRIPTION>
      <xsl:choose>
        <xsl:when test="ext:GetShopPricesWithVat()">
          <ENDPRICEVALUE><xsl:value-of select="round($price * 10000 div (100 + $rate)) div 100" /></ENDPRICEVALUE>
          <ENDPRICEVALUEWITHVAT><xsl:value-of select="$price" /></ENDPRICEVALUEWITHVAT>
        </xsl:when>
        <xsl:otherwise>
          <ENDPRICEVALUE><xsl:value-of select="$price" /></ENDPRICEVALUE>
          <ENDPRICEVALUEWITHVAT><xsl:value-of select="round($price * (100 + $rate)) div 100" /></ENDPRICEVALUEWITHVAT>
        </xsl:otherwise>
      </xsl:choose>
      <VATRATE UniqueID="{ext:TranslateExternalRateType(string($rate))}" />
      <DELIVERYTIME><xsl:value-of select="ext:GetDeliveryTimeFromMoneyS5($c[@Name='DodaciLhuta']/@Value)" /></DELIVERYTIME>
    </PRODUCT>
  </xsl:template>
</xsl:stylesheet>
