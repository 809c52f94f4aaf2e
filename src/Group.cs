using System.Collections.ObjectModel;

namespace ValdeTra {
    /// <summary>Lamps switched and dimmed together under one name.</summary>
    public class Group {
        public string Name { get; set; }
        public int Active { get; set; }
        public float Brightness { get; set; }
        public ObservableCollection<SpotLightData> Data { get; set; }
        public bool CanDelete { get; set; }
    }
}
