/*
 * Plain data holders: HeroDetailContext carries the part type and shape id that the config
 * window's OnShowDetail sends, and HeroDetailPropertyItem pairs a description with an icon string.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Utils;
using Assets.Code.Views.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Assets.Code.Settings;
using Assets.Code.Models;
using Assets.Code.Views.FloatingWindow;
using SmartLocalization;

public class HeroDetailContext
{
    public PartType ShapeType;
    public int ShapeId;
}

public class HeroDetailPropertyItem
{
    public string Description;
    public string Icon;
}
