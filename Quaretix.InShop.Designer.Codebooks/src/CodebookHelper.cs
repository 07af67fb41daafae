using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Hodnota vlastnosti codebooku nastavena pri jeho vytvoreni (napr. "ModuleID",
    /// "ShowDetailClientArea", "SourceLevel"); jmeno je jmeno verejne vlastnosti codebooku.
    /// </summary>
    public class CodebookParameter
    {
        private string name;
        private object value;

        public CodebookParameter(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public object Value
        {
            get { return value; }
        }
    }

    /// <summary>
    /// Vytvareni codebooku v modulech: vlozeni do plochy modulu, modalni vyber polozek a editace
    /// jedne polozky mimo codebook.
    /// </summary>
    public static class CodebookHelper
    {
        /// <summary>
        /// Vlozi codebook do plochy (parent) a pripravi ho: infrastruktura, parametry, nastaveni,
        /// GUI a pri loadData i data (PrepareData), pokud je jiz nenacetl nektery parametr.
        /// </summary>
        public static void InstantiateCodebook(this Control parent, bool loadData, BaseCodebook codebook, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, params CodebookParameter[] parameters)
        {
            // The infrastructure goes first: parameters such as ModuleID load filters through it.
            codebook.Infrastructure = infrastructure;
            codebook.FilterToolbarControl.Invoker = invoker;
            if (parameters != null)
            {
                foreach (CodebookParameter parameter in parameters)
                    SetParameter(codebook, parameter, infrastructure);
            }

            codebook.Dock = DockStyle.Fill;
            parent.Controls.Add(codebook);
            codebook.BringToFront();

            codebook.InitializeCodebook();
            codebook.PrepareGUI();
            // A parameter may have loaded the data already (ModuleID loads the filters, and the fast
            // filters reload the data).
            if (loadData && codebook.DataCollection == null)
                codebook.PrepareData();
        }

        private static void SetParameter(BaseCodebook codebook, CodebookParameter parameter, DesignerInfrastructure infrastructure)
        {
            PropertyInfo property = codebook.GetType().GetProperty(parameter.Name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                ProtocolSender.Instance.LogEvent("Codebook " + codebook.GetType().Name + " nema vlastnost '" + parameter.Name + "'", infrastructure);
                return;
            }
            property.SetValue(codebook, parameter.Value, null);
        }

        /// <summary>
        /// Zobrazi codebook v modalnim okne pro vyber. Vraci vybrane polozky; pri zruseni prazdny seznam.
        /// </summary>
        public static List<BaseBusinessObject> ShowCodebookForSelection(bool multiSelect, BaseCodebook codebook, DesignerInfrastructure infrastructure)
        {
            return ShowCodebookForSelection(multiSelect, codebook, infrastructure, infrastructure.InterModuleMethodInvoker);
        }

        public static List<BaseBusinessObject> ShowCodebookForSelection(bool multiSelect, BaseCodebook codebook, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, params CodebookParameter[] parameters)
        {
            using (MasterModalDialog dialog = CreateDialog(codebook, infrastructure, invoker, true, parameters))
            {
                codebook.MultiSelect = multiSelect;
                if (dialog.ShowDialog() == DialogResult.OK)
                    return dialog.SelectedItems;
                return new List<BaseBusinessObject>();
            }
        }

        /// <summary>
        /// Zobrazi codebook v modalnim okne jen k prohlizeni a editaci jeho polozek.
        /// </summary>
        public static void ShowCodebook(BaseCodebook codebook, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, params CodebookParameter[] parameters)
        {
            using (MasterModalDialog dialog = CreateDialog(codebook, infrastructure, invoker, false, parameters))
            {
                dialog.ShowDialog();
            }
        }

        private static MasterModalDialog CreateDialog(BaseCodebook codebook, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, bool selection, CodebookParameter[] parameters)
        {
            MasterModalDialog dialog = new MasterModalDialog(codebook, infrastructure, selection);
            // Modal mode has to be set before the infrastructure, which picks the modal texts.
            codebook.ShowAsModal = true;
            InstantiateCodebook(dialog.ClientArea, true, codebook, infrastructure, invoker, parameters);
            return dialog;
        }

        /// <summary>
        /// Otevre modalni editaci jedne polozky v editacnim controlu daneho typu (bez codebooku).
        /// Kolekce polozky se hleda podle jmena typu ("Level" - "LevelCollection").
        /// </summary>
        public static DialogResult ShowEditFormForOneItem(BaseBusinessObject item, Type editControlType, string name, DesignerInfrastructure infrastructure)
        {
            Type collectionType = item.GetType().Assembly.GetType(item.GetType().FullName + "Collection", false);
            BasicCollection collection = null;
            if (collectionType != null && typeof(BasicCollection).IsAssignableFrom(collectionType))
                collection = infrastructure.BusinessCore.GetEmptyCollection(collectionType);
            return ShowEditFormForOneItem(item, collection, editControlType, name, infrastructure, null);
        }

        public static DialogResult ShowEditFormForOneItem(BaseBusinessObject item, BasicCollection collection, Type editControlType, string name, DesignerInfrastructure infrastructure, ObjectUpdatedDelegate onObjectUpdated)
        {
            using (MasterEditForm form = new MasterEditForm(name, infrastructure, infrastructure.InterModuleMethodInvoker, EditorModes.Edit))
            {
                if (collection != null)
                {
                    collection.ManuallyFilled = true;
                    collection.Add(item);
                    form.DataCollection = new SortedCollection(collection);
                    form.Index = 0;
                }
                form.ClientUserControl = (UserControl)Activator.CreateInstance(editControlType);

                IMasterEditControl editControl = form.ClientUserControl as IMasterEditControl;
                if (collection == null && editControl != null)
                {
                    editControl.ActualItem = item;
                    editControl.IndexChanged();
                }
                if (onObjectUpdated != null)
                    form.ObjectUpdatedEvent += onObjectUpdated;

                return form.ShowDialog();
            }
        }
    }
}
