/*
 * Names the four states a license can be in.
 */
using Telerik.Windows.Controls;

namespace ValdeTra {
  public enum ELicenseStatus {
    eLicense_None,
    eLicense_Blacklisted,
    eLicense_Inactive,
    eLicense_Active
  } //ELicenseStatus
}
