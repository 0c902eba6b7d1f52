/*
 * Holds one suffix field's data and raises PropertyChanged only when PorDefecto is set, so bound
 * views refresh for that flag alone.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

namespace Alpha.ProcesoExcelSufijos.DA
{
    public class CampoSufijo : INotifyPropertyChanged
    {
        public string NCM { get; set; }
        public string Sufijo { get; set; }
        public string Descripcion { get; set; }
        public string Columna { get; set; }
        private bool _porDefecto;
        /// <summary>
        /// The notification fires on every assignment, even when the value is unchanged.
        /// </summary>
        public bool PorDefecto { get => _porDefecto; set { _porDefecto = value; NotifyPropertyChanged("PorDefecto"); } }



        public MatcheoValoresVerdaderos? MatcheoValoresVerdaderos { get; set; }
        public List<string> ValoresVerdaderos { get; set; }

        /// <summary>
        /// A null list joins as empty, giving ""; a list of "a" and "b" gives "a,b".
        /// </summary>
        public string ValoresVerdaderosString { get => string.Join(",", ValoresVerdaderos ?? Enumerable.Empty<string>()); }


        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
