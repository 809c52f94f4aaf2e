using System;
using System.Windows;

using FSL.SimConnect;

namespace ValdeTra {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        public SimConnectClient m_sc = new SimConnectClient();
        /// <summary>The lamps, indexed by lamp number.</summary>
        public SpotLightData[] m_Data;
        public MainWindow m_main;
        public SpotLightData m_DefaultDatum = new SpotLightData();
        public SyveLor m_License;

        /// <summary>
        /// Shows the main window, then connects to the simulator and lists the lamps its aircraft
        /// carries. Until then the GroupControl has no DataContext.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            m_License = new SyveLor();
            m_main = new MainWindow();
            m_main.Show();

            m_sc.Open("ValdeTra");
            if (m_sc.IsConnected()) {
                SpotLightRequest request = new SpotLightRequest();
                m_sc.RequestClientData(request);
                m_Data = new SpotLightData[request.iNum];
                for (int i = 0; i < request.iNum; ++i) {
                    m_Data[i] = new SpotLightData();
                    m_Data[i].iNumLight = i;
                    m_Data[i].szDescription = String.Format("Lamp #{0}", i);
                }
                RefreshGroups();
            }
        }

        protected override void OnExit(ExitEventArgs e) {
            ValdeTra.Properties.Settings.Default.Save();
            base.OnExit(e);
        }

        public void RefreshGroups() {
            m_main.groupControl.DataContext = new GroupViewModel(m_Data, this);
        }
    }
}
