using pumpkin.display;

/// <summary>
/// A canvas button click with the button id.
/// </summary>
public delegate void DLG_popClick(int num);

/// <summary>
/// A popup click with the popup type and the button id.
/// </summary>
public delegate void DLG_popClick2(int mID, int bType);

/// <summary>
/// A press on a CmyInstButton clip with the button id.
/// </summary>
public delegate void myHnd(MovieClip tMC, int id);
