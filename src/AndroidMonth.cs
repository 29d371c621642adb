/// <summary>
/// Months numbered from 0 for January to 11 for December.
/// </summary>
public enum AndroidMonth {
    JANUARY = 0,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER

}
