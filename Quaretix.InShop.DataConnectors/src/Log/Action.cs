/*
 * Two-member enum that distinguishes export from import.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Log
{
    public enum Action
    {
        Export,
        Import
    }
}
