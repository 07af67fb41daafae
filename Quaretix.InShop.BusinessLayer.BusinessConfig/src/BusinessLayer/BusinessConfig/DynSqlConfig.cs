using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Web.Caching;
using System.Web.UI.WebControls.WebParts;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Summary description for DynSqlConfig
    /// </summary>
    public class DynSqlConfig : SqlReadQueryConfig
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="Config">Nadrazeny config</param>
        public DynSqlConfig( BusinessLayerConfig Config )
            : base( Config )
        {
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="Config">Nadrazeny config</param>
        /// <param name="Node">Xml node</param>
        public DynSqlConfig( BusinessLayerConfig Config , XmlNode Node )
            : base( Config , Node )
        {
        }



        /// <summary>
        /// Zaklada tela dotazu, definuje tabulky
        /// </summary>
        public string QueryBody
        {
            get
            {
                return _QueryBody;
            }
            set
            {
                _QueryBody = value;
            }
        }
        private string _QueryBody;


        /// <summary>
        /// Zaklada tela dotazu, definuje tabulky
        /// </summary>
        public string CountQueryBody
        {
            get
            {
                return _CountQueryBody;
            }
            set
            {
                _CountQueryBody = value;
            }
        }
        private string _CountQueryBody;

        /// <summary>
        /// Zaklada telo dotazu, definuje tabulku a obsahuje vhodne JOINY
        /// </summary>
        public string RandomQueryBody
        {
            get
            {
                return _RandomQueryBody;
            }
            set
            {
                _RandomQueryBody = value;
            }
        }
        private string _RandomQueryBody;

        /// <summary>
        /// Telo dotazu pro stranky
        /// </summary>
        public string PageQueryBody
        {
            get
            {
                return _PageQueryBody;
            }
            set
            {
                _PageQueryBody = value;
            }
        }
        private string _PageQueryBody;

        /// <summary>
        ///  Obsahuje definici omezujicich podminek dotazu
        /// </summary>
        /// <returns>Noveho csutomiza mapperu Where omezeni</returns>
        public AvailableWhereConstraint AddNewWhereConstraint()
        {
            AvailableWhereConstraint s = new AvailableWhereConstraint();
            _AvalaibleWhereConstraints.Add( s );
            return s;
        }

        /// <summary>
        /// Obsahuje definici omezujicich podminek dotazu
        /// </summary>
        /// <returns>Noveho csutomiza mapperu ORDER BY omezeni</returns>
        public AvalaibleOrderByConstraint AddNewOrderByConstraint()
        {
            AvalaibleOrderByConstraint s = new AvalaibleOrderByConstraint();
            _AvalaibleOrderByConstraints.Add( s );
            return s;
        }

        /// <summary>
        /// Seznam DynSQL omezeni WHERE
        /// </summary>
        public List<AvailableWhereConstraint> AvalaibleWhereConstraints
        {
            get
            {
                return _AvalaibleWhereConstraints;
            }
        }

        /// <summary>
        /// Seznam DynSQL omezeni ORDER BY
        /// </summary>
        public List<AvalaibleOrderByConstraint> AvalaibleOrderByConstraints
        {
            get
            {
                return _AvalaibleOrderByConstraints;
            }
        }

        /// <summary>
        /// Seznam vyskytujicich se polozek pro figuraci v SELECT casti dotazu
        /// </summary>
        public List<AvalaibleSelectField> AvalaibleSelectFields
        {
            get
            {
                return _AvalaibleSelectFields;
            }
        }
        /// <summary>
        /// Vrati ( pridava na konec projekce ) neji vytovreny atribut, ktery je pristupny pres JOIN v dotazu i kdyz neni jeho navratova hodnota primo navazana na stromovou strukturu
        /// </summary>
        /// <returns>AvalaibleSelectField</returns>
        public AvalaibleSelectField AddNewSelectField()
        {
            AvalaibleSelectField s = new AvalaibleSelectField();
            _AvalaibleSelectFields.Add( s );
            return s;
        }

        private List<AvailableWhereConstraint> _AvalaibleWhereConstraints = new List<AvailableWhereConstraint>();
        private List<AvalaibleOrderByConstraint> _AvalaibleOrderByConstraints = new List<AvalaibleOrderByConstraint>();
        private List<AvalaibleSelectField> _AvalaibleSelectFields = new List<AvalaibleSelectField>();

    }
}
