/*
 * Lists the fifty US states. Each member name is the two-letter postal code, and its Description
 * attribute holds the full state name. Members have no explicit numbers, so they run from 0 to 49
 * in declaration order, which is alphabetical by full name.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  /// <summary>
  /// Because AL is 0, an unset or default(AmericanState) reads as Alabama. Inserting a member would
  /// renumber every later one, which changes any stored integer values.
  /// </summary>
  public enum AmericanState
  {
    [Description("Alabama")]
    AL,
    [Description("Alaska")]
    AK,
    [Description("Arizona")]
    AZ,
    [Description("Arkansas")]
    AR,
    [Description("California")]
    CA,
    [Description("Colorado")]
    CO,
    [Description("Connecticut")]
    CT,
    [Description("Delaware")]
    DE,
    [Description("Florida")]
    FL,
    [Description("Georgia")]
    GA,
    [Description("Hawaii")]
    HI,
    [Description("Idaho")]
    ID,
    [Description("Illinois")]
    IL,
    /// <summary>
    /// Member names parse from the code text, so the case-insensitive StringAdapter.ToEnum turns
    /// "in" or "IN" into IN, value 13.
    /// </summary>
    [Description("Indiana")]
    IN,
    [Description("Iowa")]
    IA,
    [Description("Kansas")]
    KS,
    [Description("Kentucky")]
    KY,
    [Description("Louisiana")]
    LA,
    [Description("Maine")]
    ME,
    [Description("Maryland")]
    MD,
    [Description("Massachusetts")]
    MA,
    [Description("Michigan")]
    MI,
    [Description("Minnesota")]
    MN,
    [Description("Mississippi")]
    MS,
    [Description("Missouri")]
    MO,
    [Description("Montana")]
    MT,
    [Description("Nebraska")]
    NE,
    [Description("Nevada")]
    NV,
    [Description("New Hampshire")]
    NH,
    [Description("New Jersey")]
    NJ,
    [Description("New Mexico")]
    NM,
    [Description("New York")]
    NY,
    [Description("North Carolina")]
    NC,
    [Description("North Dakota")]
    ND,
    [Description("Ohio")]
    OH,
    [Description("Oklahoma")]
    OK,
    [Description("Oregon")]
    OR,
    [Description("Pennsylvania")]
    PA,
    [Description("Rhode Island")]
    RI,
    [Description("South Carolina")]
    SC,
    [Description("South Dakota")]
    SD,
    [Description("Tennessee")]
    TN,
    [Description("Texas")]
    TX,
    [Description("Utah")]
    UT,
    [Description("Vermont")]
    VT,
    [Description("Virginia")]
    VA,
    [Description("Washington")]
    WA,
    [Description("West Virginia")]
    WV,
    [Description("Wisconsin")]
    WI,
    [Description("Wyoming")]
    WY
  }
}
