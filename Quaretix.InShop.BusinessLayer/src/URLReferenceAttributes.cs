/*
 * Column values of one URL reference row, kept in public fields so serialization copies them all.
 * The primary key methods map onto IDURLReference.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.BusinessLayer
{
    [Serializable()]
    public class UrlReferenceAttributes : BaseAttributes
    {
        //Metoda vracajuca primarny kluc
        public override int GetPrimaryKey()
        {
            return this.IDURLReference;
        }

        //Metoda na nastavenie primarneho kluca
        public override void SetPrimaryKey(int Value)
        {
            this.IDURLReference = Value;
        }

        //Atributy objektu
        public int IDURLReference = int.MinValue;
        public string Icon = string.Empty;
        public Int16 ReferenceType = 0;
        public Int16 DisplayText = 0;
        public int IDISObject = int.MinValue;
        public string Guid = string.Empty;
        public bool LangInDependent = false;
        public string URLAddress = string.Empty;
        public string Description = string.Empty;
        public int Ordering = int.MinValue;
        public string IconGuid = string.Empty;
        public Int16 WindowType = 0;
        public string FileList = string.Empty;
    }
}
