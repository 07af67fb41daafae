using System.Security;
namespace mon2kdbe
{
    // Generated from typelib Filename: C:\Program Files (x86)\Money_S3\MON2kDBE.dll
}
#pragma warning restore 1591
