namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Vysledek validace stranky pruvodce: uspech, nebo chyba s hlaskou.
    /// </summary>
    public class ValidationResult
    {
        private bool result = true;
        private string resultMsg = string.Empty;

        /// <summary>
        /// Uspesna validace.
        /// </summary>
        public ValidationResult()
        {
        }

        /// <summary>
        /// Neuspesna validace s chybovou hlaskou.
        /// </summary>
        public ValidationResult(string errorMessage)
        {
            setError(errorMessage);
        }

        /// <summary>
        /// True, pokud validace prosla.
        /// </summary>
        public bool Result
        {
            get { return result; }
        }

        /// <summary>
        /// Chybova hlaska (prazdna pri uspechu).
        /// </summary>
        public string ResultMsg
        {
            get { return resultMsg; }
        }

        /// <summary>
        /// Oznaci validaci jako neuspesnou s danou hlaskou.
        /// </summary>
        public void setError(string errorMessage)
        {
            result = false;
            resultMsg = errorMessage;
        }
    }
}
