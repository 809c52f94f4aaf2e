/*
 * Client data records exchanged through the connection: each class carries a ClientDataStruct name
 * and numbers its fields with ClientDataItem.
 */
using System;
using System.Windows;

using FSL.SimConnect;

namespace ValdeTra {
    [ClientDataStruct("SpotLightLibrary")]
    public class SpotLightLibrary {
        [ClientDataItem(0)]
        public int iControlledByLib = 0;
    }

    [ClientDataStruct("SpotLight Lamp Object")]
    public class SpotLightObject {
        [ClientDataItem(0)]
        public Int32 iLampID = 0;
    }

    [ClientDataStruct("SpotLightRequest")]
    public class SpotLightRequest {
        [ClientDataItem(0)]
        public Int32 iNum = 0;
    }

    /// <summary>
    /// Filled and sent by the group toggles and the brightness slider.
    /// </summary>
    [ClientDataStruct("Group")]
    public class GroupRequest {
        [ClientDataItem(0)]
        public Int32 iActive = 0;
        [ClientDataItem(1)]
        public float fBrightness = 0;
        [ClientDataItem(2, 64)]
        public string szGroup = null;
    }
}
