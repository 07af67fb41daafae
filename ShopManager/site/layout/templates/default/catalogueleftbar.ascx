<%@ Control Language="C#" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Enquiry" %>
<%-- The categories of the shop's department (SHOP) and their sub-categories, each a link to its product list,
     and the poll box (enquiry.ascx), as on every page. --%>
<div id="leftbar">
  <ul id="categories">
    <shop:LevelList RootLevel="SHOP" runat="server">
      <TagBody>
        <li><shop:LevelUrl runat="server"><shop:GetLevel Property="Name" runat="server" /></shop:LevelUrl>
          <ul><shop:LevelList runat="server"><TagBody><li><shop:LevelUrl runat="server"><shop:GetLevel Property="Name" runat="server" /></shop:LevelUrl></li></TagBody></shop:LevelList></ul>
        </li>
      </TagBody>
    </shop:LevelList>
  </ul>
  <enq:IncludeEnquiry runat="server" />
</div>
