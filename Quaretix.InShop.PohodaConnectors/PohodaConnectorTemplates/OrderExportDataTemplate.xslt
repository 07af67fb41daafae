<?xml version="1.0" encoding="utf-8"?>
<!-- Objednávky InShopu (Order.xml) jako datový balíček přijatých objednávek pro Pohodu. Položka
     balíčku nese InShop ID objednávky. Zákazník s vazbou do adresáře se uvádí jeho ID, ostatní
     adresou (fakturační, bez ní dodací). Forma úhrady je mapováním plateb modulu přeložený způsob
     platby obchodu, který objednávka nezrušila. Poštovné se přidává jako položka podle nastavení
     PostageAsOrderItem. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="OrderExportRequest" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Export objednávek">
      <xsl:for-each select="DATA/Order[ext:IsAllowOrderCustomer(string(ORDERINGACCOUNT/@UniqueID)) and ext:IsOrderValidByDateCreated(string(CREATEDON))]">
        <xsl:variable name="a" select="(INVOICEADDRESS[normalize-space(.)] | DELIVERYADDRESS[not(normalize-space(../INVOICEADDRESS))])[1]" />
        <xsl:if test="string(ext:CreateTransferRecord(string(@UniqueID), '', string(DOCUMENTNUMBER)))">
          <dat:dataPackItem id="{@UniqueID}" version="2.0">
            <ord:order version="2.0">
              <ord:orderHeader>
                <ord:orderType>receivedOrder</ord:orderType>
                <ord:numberOrder><xsl:value-of select="ext:ValidDocumentNumberOfOrder(string(DOCUMENTNUMBER))" /></ord:numberOrder>
                <ord:date><xsl:value-of select="substring(CREATEDON, 1, 10)" /></ord:date>
                <ord:text><xsl:value-of select="ext:UseOrderTextFormator(string(COMMENT), string(PAYMENTNAME), string(DELIVERYNAME), DELIVERYADDRESS, string(ORDERINGACCOUNT/TAXPAPERNEEDED), false())" /></ord:text>
                <ord:partnerIdentity>
                  <xsl:choose>
                    <xsl:when test="string(ORDERINGACCOUNT/@UniqueID) and ext:ExistsExternalIDForInshopID(string(ORDERINGACCOUNT/@UniqueID), 'Customers')">
                      <typ:id><xsl:value-of select="ext:TranslateInShopID(string(ORDERINGACCOUNT/@UniqueID), 'Customers')" /></typ:id>
                    </xsl:when>
                    <xsl:otherwise>
                      <typ:address>
                        <typ:company><xsl:value-of select="ext:GetSafeCompanyName(string($a/FIRMNAME), string($a/SURNAME))" /></typ:company>
                        <typ:name><xsl:value-of select="ext:GetSafeCustomerName(string($a/FIRSTNAME), string($a/SURNAME))" /></typ:name>
                        <typ:city><xsl:value-of select="$a/CITY" /></typ:city>
                        <typ:street><xsl:value-of select="normalize-space(concat($a/STREET, ' ', $a/STREETNO))" /></typ:street>
                        <typ:zip><xsl:value-of select="$a/ZIPCODE" /></typ:zip>
                      </typ:address>
                    </xsl:otherwise>
                  </xsl:choose>
                </ord:partnerIdentity>
                <ord:paymentType><typ:ids><xsl:value-of select="ext:TranslateInShopPaymentType(string(ORDERPAYMENTMETHODS/*[not(REFUSED = 'True')]/PAYMENTMETHOD/@UniqueID))" /></typ:ids></ord:paymentType>
                <ord:note><xsl:value-of select="ext:UseOrderCommentFormator(string(COMMENT), string(PAYMENTNAME), string(DELIVERYNAME), ext:GetSafeDeliveryAddress(DELIVERYADDRESS, INVOICEADDRESS), string(ORDERINGACCOUNT/TAXPAPERNEEDED), false())" /></ord:note>
              </ord:orderHeader>
              <ord:orderDetail>
                <xsl:for-each select="ORDEREDPRODUCTS/ORDEREDPRODUCT">
                  <ord:orderItem>
                    <ord:text><xsl:value-of select="NAME" /></ord:text>
                    <ord:quantity><xsl:value-of select="PIECES" /></ord:quantity>
                    <ord:payVAT><xsl:value-of select="ext:GetUsePriceWithVat()" /></ord:payVAT>
                    <ord:rateVAT><xsl:value-of select="ext:TranslateInShopRateType(string(VATRATE/@UniqueID))" /></ord:rateVAT>
                    <ord:homeCurrency><typ:unitPrice><xsl:value-of select="PIECEPRICE[not(ext:GetUsePriceWithVat())] | PIECEPRICEWITHVAT[ext:GetUsePriceWithVat()]" /></typ:unitPrice></ord:homeCurrency>
                    <xsl:if test="string(CATALOGUENUMBER)">
                      <ord:stockItem><typ:stockItem><typ:ids><xsl:value-of select="CATALOGUENUMBER" /></typ:ids></typ:stockItem></ord:stockItem>
                    </xsl:if>
                  </ord:orderItem>
                </xsl:for-each>
                <xsl:variable name="postage" select="sum(POSTAGEPRICE[not(ext:GetUseChargesWithVat())] | POSTAGEPRICEWITHVAT[ext:GetUseChargesWithVat()])" />
                <xsl:if test="ext:GetPostageAsOrderItem($postage)">
                  <ord:orderItem>
                    <ord:text><xsl:value-of select="ext:GetPostageAsOrderItemText('Poštovné')" /></ord:text>
                    <ord:quantity>1</ord:quantity>
                    <ord:payVAT><xsl:value-of select="ext:GetUseChargesWithVat()" /></ord:payVAT>
                    <ord:rateVAT><xsl:value-of select="ext:GetPostageAsOrderItemVatRate()" /></ord:rateVAT>
                    <ord:homeCurrency><typ:unitPrice><xsl:value-of select="$postage" /></typ:unitPrice></ord:homeCurrency>
                  </ord:orderItem>
                </xsl:if>
              </ord:orderDetail>
            </ord:order>
          </dat:dataPackItem>
        </xsl:if>
      </xsl:for-each>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
