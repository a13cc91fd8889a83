// Stand-in for the NGUI widgets, which come with the Unity project: plain components holding what
// the scripts set.
using UnityEngine;

public class UISprite : Component { public string spriteName; }
public class UILabel : Component { public string text; }
public class UITexture : Component { public Material material = new Material(); }
public class UIPanel : Component { }
public class UIButton : Component { }
public class UIProgressBar : Component { }
