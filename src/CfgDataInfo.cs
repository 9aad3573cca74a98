using System;
using LitJson;

[Serializable]
public class BigNodeCfg
{
	public int ID;
public int pos_x;
public int pos_y;
public int needLevel;
public int needCost;
}

[Serializable]
public class BuildingAbilityCfg
{
	public int ID;//建筑能力ID
public int name;
public int Type;
public string UnShowBuildTypes;//展示时不显示的建筑类型
}

[Serializable]
public class BuildingActionCfg
{
	public int ID;//支持建筑行为
public int name;
public string abName;
public string spriteName;
}

[Serializable]
public class BuildingCfg
{
	public int ID;
public int Type;//建筑类型
public int Level;//等级
public int NextId;//下一级ID
public string UpgradeResource;//满级升级所需资源
public string UpgradeItem;//满级升级所需道具
public int Population;//增加人口
public string UpgradeBuilding;//升级附加流程
public string ability_name;//建筑功能类型
public string ability_value;//建筑功能数值
public int UpgradeTime;//升级时间，单位s
}

[Serializable]
public class BuildingTypeCfg
{
	public int ID;//建筑类型
public int name;
public int size_x;//建筑大小
public int size_y;//建筑大小
public string abName;//建筑类型描述图图集名
public string BuildingPanelSeting;//建筑界面设置
public string spriteName;//资源栏图标名
public string abName_prefab;//建筑预制aSSETbUNDLE
public string prefabName;//建筑预制名
public int group;//建筑组
public string actions;//支持的建筑行为
public int can_upgrade;//可保修
public int desc;//建筑描述
}

[Serializable]
public class BuildingUnlockCfg
{
	public int ID;//可以解锁的建筑
public int Type;
public string Building;
public string Resource;
public int cfgId;//进度
}

[Serializable]
public class GameConfigCfg
{
	public int ID;//ID
public string Cfg;
}

[Serializable]
public class ItemCfg
{
	public int ID;//道具ID
public int name;
public int type;//道具类型
public int sub_type;//字类型
public int quality;//道具品级：道具的颜色
public int value;//道具的价格
public int buyValue0;//用金币买的购买费用 -1：不可用金币购买
public string abName;//图集
public string spriteName;//图标
public int useInBag;//此道具是否可以拖动使用，0为不可以使用，1为可以使用
public int desc;//描述
}

[Serializable]
public class localizationCfg
{
	public int ID;//ID
public string Ch;
public string Eng;
}

[Serializable]
public class MsgErrorCodeCfg
{
	public int ID;
public string Ch;//中文描述
public string Eng;//英文描述
}

[Serializable]
public class ResBuildingTypeCfg
{
	public int ID;//建筑类型
public string prefabPos;//建筑预制放置位置
public int resType;//资源类型
public int buildingType;//产出类建筑类型
public string unUseMarks;//不可用标记点
public string useMarks;//可用标记点
public string abName;//建筑预制AB名
public string prefabName;//建筑预制名
}

[Serializable]
public class RoadTypeCfg
{
	public int ID;//道路信息
public bool leftTranslate;//左侧图片是否左右反转
public bool topTranslate;//上侧图片是否左右反转
public bool rightTranslate;//右侧图片是否左右反转
public bool buttomTranslate;//下侧图片是否左右反转
public string abName;//道路asset
public int spriteCount;//贴图数量
public string sprite1;
public string sprite2;
public string sprite3;
public string LightAbName;//light贴图的bundle name
public string lightPrefabName;//light贴图的预设名称
}

[Serializable]
public class SoldierCfg
{
	public int ID;//士兵类型
public string name;//名称
public int type;//兵种类型
public int level;//兵种等级
}

[Serializable]
public class TaskChapterCfg
{
	public int ID;
public int Name;//任务名称
public int Desc;//描述
public string abName;//任务图片aSSETbUNDLE
public string spriteName;//任务图片名
public string Conditions;//条件
public string ConditionRewards;//条件奖励
public string Rewards;//通关奖励
}

[Serializable]
public class TaskConditionCfg
{
	public int ID;
public int type;
public int targetID;
public int targetValue;
public int desc;//描述
}

[Serializable]
public class TaskRewardCfg
{
	public int ID;
public string type;//类型：0：金币，1：道具，2：兵种ID，3：PVP点，4：经验
public string targetID;//目标ID
public string targetValue;//目标数值
public string desc;//描述NAME
}

[Serializable]
public class WeatherSettingCfg
{
	public int ID;//Iceface ID
public int UseGrop;//是否启用当前Group
public int DayState;//DayState
public int FlakesLevel;//FlakesLevel
public int FogLevel;//FogLevel
public int ScreenIceLevel;//ScreenIceLevel
public int SnowParticleLevel;//SnowParticleLevel
}
