/*
 * Holds one lamp in two forms: fields tagged with ClientDataItem indexes, which are the items
 * sent, and properties over them that turn the Int32 flags into bools and the packed Int32 colours
 * into WPF Colors. CopyFrom, Reset and Clone copy between lamps at three widths: the lamp settings
 * only, the same taken from a default lamp, or every sent item.
 */
using System;
using System.Windows.Media;

using FSL.SimConnect;

namespace ValdeTra {
    /// <summary>
    /// One lamp, sent whole with SetClientData. The group fields (iActive, fBrightness) belong to the
    /// lamp's group; Brightness is the lamp's own. A new SpotLightData holds the defaults.
    /// </summary>
    [ClientDataStruct("SpotLightData")]
    public class SpotLightData {
        [ClientDataItem(0)]
        public Int32 iNumLight = 0;
        [ClientDataItem(1)]
        public Int32 iActive = 0;
        [ClientDataItem(2)]
        public float fBrightness = 0;
        /// <summary>
        /// The second attribute argument is the item's size, so 64 bytes are set aside for the
        /// group name; szDescription below gets the same.
        /// </summary>
        [ClientDataItem(3, 64)]
        public string szGroup = "None";
        [ClientDataItem(4, 64)]
        public string szDescription { get; set; } = "";

        [ClientDataItem(5)]
        public Int32 iHasModel = 0;
        [ClientDataItem(6)]
        public float Brightness = 1;
        [ClientDataItem(7)]
        public Int32 iVisibleByVCOnly = 0;
        [ClientDataItem(8)]
        public Int32 iOverbrightEffect = 0;
        [ClientDataItem(9)]
        public float Position_X = 0;
        [ClientDataItem(10)]
        public float Position_Y = 0;
        [ClientDataItem(11)]
        public float Position_Z = 0;
        [ClientDataItem(12)]
        public float Pitch = 0;
        [ClientDataItem(13)]
        public float Heading = 0;
        [ClientDataItem(14)]
        public float OuterAngle = 45;
        [ClientDataItem(15)]
        public float InnerAngle = 30;
        [ClientDataItem(16)]
        public float Range = 10;
        [ClientDataItem(17)]
        public float FalloffExponent = 1;
        /// <summary>Colours travel as ARGB, one byte each, A in the top byte.</summary>
        [ClientDataItem(18)]
        public Int32 iDiffuseColourDay = unchecked((int)0xFFFFFFFF);
        [ClientDataItem(19)]
        public Int32 iDiffuseColourNight = unchecked((int)0xFFFFFFFF);

        /// <summary>The group this lamp is listed in; not sent.</summary>
        public Group group;

        /// <summary>
        /// Reads and writes the group name in szGroup, not the group field, which holds the Group
        /// object itself.
        /// </summary>
        public string Group {
            get { return szGroup; }
            set { szGroup = value; }
        }

        public string Description {
            get { return szDescription; }
            set { szDescription = value; }
        }

        public bool HasModel {
            // Any nonzero value reads as true, and a set writes exactly 1 or 0, so the sent flag
            // stays 0 or 1 once set through here.
            get { return iHasModel != 0; }
            set { iHasModel = value ? 1 : 0; }
        }

        public bool VisibleByVCOnly {
            get { return iVisibleByVCOnly != 0; }
            set { iVisibleByVCOnly = value ? 1 : 0; }
        }

        public bool OverbrightEffect {
            get { return iOverbrightEffect != 0; }
            set { iOverbrightEffect = value ? 1 : 0; }
        }

        public Color DiffuseColourDay {
            get { return ToColor(iDiffuseColourDay); }
            set { iDiffuseColourDay = ToWire(value); }
        }

        public Color DiffuseColourNight {
            get { return ToColor(iDiffuseColourNight); }
            set { iDiffuseColourNight = ToWire(value); }
        }

        private static Color ToColor(Int32 argb) {
            // Each shift moves a channel to the bottom and the byte cast keeps only its low eight
            // bits, so the sign bits that >> brings in for a negative value fall away; 0xFF204080
            // gives A 255, R 32, G 64, B 128.
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        private static Int32 ToWire(Color colour) {
            // The byte channels widen to int before shifting, and an alpha of 0x80 or more lands
            // in the sign bit, so opaque white packs to -1, the same value as the 0xFFFFFFFF
            // default.
            return (colour.A << 24) | (colour.R << 16) | (colour.G << 8) | colour.B;
        }

        /// <summary>
        /// Copies the lamp settings of other, keeping this lamp's number, group, on/off, group
        /// brightness and description.
        /// </summary>
        public void CopyFrom(SpotLightData other) {
            // Only the lamp settings are copied; iNumLight, iActive, fBrightness, szGroup,
            // szDescription and the group object stay as they are.
            iHasModel = other.iHasModel;
            Brightness = other.Brightness;
            iVisibleByVCOnly = other.iVisibleByVCOnly;
            iOverbrightEffect = other.iOverbrightEffect;
            Position_X = other.Position_X;
            Position_Y = other.Position_Y;
            Position_Z = other.Position_Z;
            Pitch = other.Pitch;
            Heading = other.Heading;
            OuterAngle = other.OuterAngle;
            InnerAngle = other.InnerAngle;
            Range = other.Range;
            FalloffExponent = other.FalloffExponent;
            iDiffuseColourDay = other.iDiffuseColourDay;
            iDiffuseColourNight = other.iDiffuseColourNight;
        }

        public void Reset(SpotLightData defaultDatum) {
            // The lamp settings return to those of defaultDatum while the number, group, on/off
            // and description stay; from a new SpotLightData that means OuterAngle 45, InnerAngle
            // 30, Range 10, Brightness 1 and white colours.
            CopyFrom(defaultDatum);
        }

        /// <summary>Copies everything that is sent, number, group and description included.</summary>
        public void Clone(SpotLightData other) {
            // CopyFrom covers the lamp settings, and the lines after it add the remaining sent
            // items, so every ClientDataItem field is copied; the group field, which is not sent,
            // keeps this lamp's own Group.
            CopyFrom(other);
            iNumLight = other.iNumLight;
            iActive = other.iActive;
            fBrightness = other.fBrightness;
            szGroup = other.szGroup;
            szDescription = other.szDescription;
        }
    }
}
