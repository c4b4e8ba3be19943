using System.Drawing;

namespace Печать6 {
public class Эллипс1 {
  public Color пц; public float пр; public int а,в;
}

/// <summary>
/// Направление строки.
/// </summary>
public enum НапрСтр1 {
  /// <summary>
  /// Value zero, so an unset field of this enum holds it.
  /// </summary>
  стр,
  обрСтр,
  прямаяСтр,
};

} // namespace Печать6
