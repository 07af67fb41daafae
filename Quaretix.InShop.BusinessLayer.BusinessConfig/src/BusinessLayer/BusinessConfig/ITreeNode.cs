using System;
using Microsoft.Win32;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Prvek stromu, lze transformovat do stored procedure
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// Vraci popis prvku (objektu/failu)
        /// </summary>
        String GetLabel();

        /// <summary>
        /// Vraci SQL pro stored proceduru do prikazu CREATE
        /// </summary>
        String ToStoreProcSql();
    }
}
