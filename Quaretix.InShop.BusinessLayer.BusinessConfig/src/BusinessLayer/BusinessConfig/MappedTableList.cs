using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class MappedTableList : List<MappedTable>
    {
        /// <summary>
        /// Unlike list items, this is not covered by Clear or the cache.
        /// </summary>
        public MappedTable ThisTable;
        /// <summary>
        /// Ukladá řešenou mapovanou tabulku do vnitřní cache pro urychlení konzultaci
        /// </summary>
        /// <param name="lProperty">lowercase </param>
        /// <param name="table">mapováná tabulka</param>
        public void AddToCache( string lProperty , MappedTable table )
        {
            // Only the first table stored under a key is kept; later ones for the same key are
            // ignored.
            lock ( _cache )
                if ( !_cache.ContainsKey( lProperty ) )
                    _cache.Add( lProperty , table );
        }
        /// <summary>
        /// Resetuje listu
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            lock ( _cache )
                _cache.Clear();
        }
        /// <summary>
        /// Vrací mapovanou tabulku podle předané lowercase property
        /// </summary>
        /// <param name="lProperty">lowercase property mapovave tabulky</param>
        /// <returns>MappedTable</returns>
        public new MappedTable get( string lProperty )
        {
            // The cache read is under the lock, and the key must already be lowercase, because
            // the cache is case-sensitive while the scan below ignores case.
            lock ( _cache )
                if ( _cache.ContainsKey( lProperty ) )
                    return _cache[ lProperty ];

            // The scan returns the first match by position; a miss is not cached, so repeated
            // misses scan again.
            for ( int i = 0 ; i < Count ; i++ )
            {
                if ( string.Compare( this[ i ].LProperty , lProperty , true ) == 0 )
                {
                    MappedTable res = this[ i ];
                    AddToCache( lProperty , res );
                    return res;
                }
            }
            return null;
        }

        /// <summary>
        /// Cache na posledni hledane property
        /// </summary>
        private Dictionary<string , MappedTable> _cache = new Dictionary<string , MappedTable>();

    }
}
