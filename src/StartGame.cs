/*
 * Holds the game's shared startup state and its UI text. Almost all of it is static strings,
 * mostly Chinese with some English, which the rest of the game can read without a StartGame
 * instance. When Awake runs, it resets the player and graphics fields to defaults and compares the
 * stored version stamp with the build's own. On a mismatch it wipes every saved PlayerPrefs entry.
 * It then reloads the name and graphics options if a saved player name survives, and otherwise
 * flags a first run.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StartGame : MonoBehaviour {
    /// <summary>
    /// The NonSerialized attribute on each static below keeps the field out of Unity's serialized
    /// component data, so the values here come only from these initializers or from assignments at
    /// run time.
    /// </summary>
    [System.NonSerialized]
    public static string str_startBoat = "TOURISTBOAT";
    [System.NonSerialized]
    public static string _version;
    [System.NonSerialized]
    public static string _playerName;
    [System.NonSerialized]
    public static string _strSelectHero = "选择你的角色..";
    [System.NonSerialized]
    public static string _strPlayerInfo = "玩家信息";
    [System.NonSerialized]
    public static string _strEnterName = "输入你的英雄名字:";
    [System.NonSerialized]
    public static string str_startBoatName = "水上出租车";
    [System.NonSerialized]
    public static string str_lvl_QUALITY = "等级质量:";
    [System.NonSerialized]
    public static string str_lvl_FASTEST = "最快的";
    [System.NonSerialized]
    public static string str_lvl_FAST = "快的";
    [System.NonSerialized]
    public static string str_lvl_SIMPLE = "简单的";
    [System.NonSerialized]
    public static string str_lvl_GOOD = "好的";
    [System.NonSerialized]
    public static string str_lvl_BEAUTIFUL = "漂亮的";
    [System.NonSerialized]
    public static string str_lvl_FANTASTIC = "不可思议的";
    [System.NonSerialized]
    public static string str_lvl_ENVIRONMENT = "环境风格:";
    [System.NonSerialized]
    public static string str_lvl_NORMAL = "普通视角";
    [System.NonSerialized]
    public static string str_lvl_TROPIC = "热带热";
    [System.NonSerialized]
    public static string str_lvl_CINEMATIC = "影片式";
    [System.NonSerialized]
    public static string str_lvl_OLDSTYLE = "旧式";
    [System.NonSerialized]
    public static string str_game_shadows = "阴影";
    [System.NonSerialized]
    public static string str_game_DOF = "景深";
    [System.NonSerialized]
    public static string str_game_AA = "抗锯齿";
    [System.NonSerialized]
    public static string str_Skipper9 = "Derek Hales";
    [System.NonSerialized]
    public static string str_Skipper10 = "Michelle Joyce";
    [System.NonSerialized]
    public static string str_Skipper0 = "Kastor Troy";
    [System.NonSerialized]
    public static string str_Skipper1 = "Johnny Ringo";
    [System.NonSerialized]
    public static string str_Skipper2 = "Don Fanucci";
    [System.NonSerialized]
    public static string str_Skipper3 = "Sylvie Dune";
    [System.NonSerialized]
    public static string str_Skipper4 = "Gordon Gecko";
    [System.NonSerialized]
    public static string str_Skipper5 = "Harry Gilligan";
    [System.NonSerialized]
    public static string str_Skipper6 = "Simon Sinister";
    [System.NonSerialized]
    public static string str_Skipper7 = "Hawk Tomahawk";
    [System.NonSerialized]
    public static string str_Skipper8 = "Drew Barry";
    [System.NonSerialized]
    public static string str_Time = "time";
    [System.NonSerialized]
    public static string str_Trimming = "trimming";
    [System.NonSerialized]
    public static string str_Steering = "throttle";
    [System.NonSerialized]
    public static string str_rope = "dock lines";
    [System.NonSerialized]
    public static string str_TabMap = "地图";
    [System.NonSerialized]
    public static string str_TabForecast = "天气";
    [System.NonSerialized]
    public static string str_TabSell = "出售";
    [System.NonSerialized]
    public static string str_TabProperty = "购买财产";
    [System.NonSerialized]
    public static string str_TabSkippers = "不地产拥有者";
    [System.NonSerialized]
    public static string str_TabRank = "排名";
    [System.NonSerialized]
    public static string str_TabBoatBuy = "买船";
    [System.NonSerialized]
    public static string str_TabTreasure = "财产";
    [System.NonSerialized]
    public static string str_TabExpenses = "花费";
    [System.NonSerialized]
    public static string _tooltip1_text = "赚得的钱";
    [System.NonSerialized]
    public static string _tooltip2_text = "完成旅途对比全部";
    [System.NonSerialized]
    public static string _tooltip3_text = "拥有财产";
    [System.NonSerialized]
    public static string _tooltip4_text = "旅途结束前剩余时间";
    [System.NonSerialized]
    public static string _tooltip5_text = "成功任务对比全部";
    [System.NonSerialized]
    public static string _tooltip6_text = "24小时制当下时间";
    [System.NonSerialized]
    public static string _tooltip7_text = "停靠这个港口";
    [System.NonSerialized]
    public static string _tooltip8_text = "雷达模式开";
    [System.NonSerialized]
    public static string _tooltip9_text = "在这潜水";
    [System.NonSerialized]
    public static string _tooltip10_text = "查看上一条信息";
    [System.NonSerialized]
    public static string _tooltip11_text = "取消靠岸";
    [System.NonSerialized]
    public static string _tooltip12_text = "雷达模式关";
    [System.NonSerialized]
    public static string _tooltip13_text = "取消潜水";
    [System.NonSerialized]
    public static string _tooltip14_text = "回到普通视角";
    [System.NonSerialized]
    public static string _tooltip15_text = "不带顾客离开港口";
    [System.NonSerialized]
    public static string str_Map = "世界地图";
    [System.NonSerialized]
    public static string str_HourCurrent = "当下";
    [System.NonSerialized]
    public static string str_Bids = "出价";
    [System.NonSerialized]
    public static string str_Day = "天数 : ";
    [System.NonSerialized]
    public static string str_fromNow = " 从现在起";
    [System.NonSerialized]
    public static string str_knots = " 海里/小时";
    [System.NonSerialized]
    public static string str_Client = "客户";
    [System.NonSerialized]
    public static string str_Destination_port = "目标港口";
    [System.NonSerialized]
    public static string str_TimeToDestination = "可用时间";
    [System.NonSerialized]
    public static string str_DistanceFee = "距离超出:";
    [System.NonSerialized]
    public static string str_LuxuryFee = "奢华超出:";
    [System.NonSerialized]
    public static string str_BidSuccess = "已预订!";
    [System.NonSerialized]
    public static string str_MyBid = "我的出价";
    [System.NonSerialized]
    public static string str_bookingPrice = "预定价格:";
    [System.NonSerialized]
    public static string str_ActualPrice = "实际价格:";
    [System.NonSerialized]
    public static string str_rep_increase = "我的声望增加:";
    [System.NonSerialized]
    public static string str_rep_decrease = "我的声望减少:";
    [System.NonSerialized]
    public static string str_BidSuccessRatio = "投标成功率:";
    [System.NonSerialized]
    public static string str_NotEnoughMoney = "金钱不足!";
    [System.NonSerialized]
    public static string str_MyReputation = "我的声望";
    [System.NonSerialized]
    public static string str_headingTo = "现在前往 ";
    [System.NonSerialized]
    public static string str_timeTo = "到达时刻: ";
    [System.NonSerialized]
    public static string str_PropertyAlert = " 待售。 点这儿\n在 {0} 秒出价 你的出价!";
    [System.NonSerialized]
    public static string str_PropertyType0 = "旅店";
    [System.NonSerialized]
    public static string str_PropertyType1 = "别墅";
    [System.NonSerialized]
    public static string str_PropertyType2 = "海滨别墅";
    [System.NonSerialized]
    public static string str_PropertyType3 = "酒店";
    [System.NonSerialized]
    public static string str_PropertyType4 = "酒吧";
    [System.NonSerialized]
    public static string str_PropertyType5 = "小屋";
    [System.NonSerialized]
    public static string str_PropertyType6 = "酒店房间";
    [System.NonSerialized]
    public static string str_PropertyType7 = "日光浴浴床";
    [System.NonSerialized]
    public static string str_owner = "拥有者 (所有物):";
    [System.NonSerialized]
    public static string str_ownerNone = "none";
    [System.NonSerialized]
    public static string str_SimilarProperties = "拥有的相似财产:";
    [System.NonSerialized]
    public static string str_EstimatedRent = "估计出租价格:";
    [System.NonSerialized]
    public static string str_TownRep = "城镇 (声望):";
    [System.NonSerialized]
    public static string str_BidderName = "赢家:";
    [System.NonSerialized]
    public static string str_buyingPrice = "购买价格:";
    [System.NonSerialized]
    public static string str_propSuccess = "购买到!";
    [System.NonSerialized]
    public static string str_propFail = "未买到!";
    [System.NonSerialized]
    public static string str_suggestRent1 = "因为城镇现在很受欢迎,月租增加 ";
    [System.NonSerialized]
    public static string str_suggestRent2 = "城镇不怎么受欢迎, 月租增加一点 ";
    [System.NonSerialized]
    public static string str_suggestRent3 = "如果你买下这， 它可能帮你上升{0}.";
    [System.NonSerialized]
    public static string str_suggestRent4 = "你现在缺钱， 也许这 现在不是个好投资。 ";
    [System.NonSerialized]
    public static string str_suggestRent5 = "这现在看上去是个好投资。 ";
    [System.NonSerialized]
    public static string str_suggestRent6 = "这看上去是个非常好的投资！ ";
    [System.NonSerialized]
    public static string str_suggestRent7 = "如果你放弃这里， {0}可能超过你。 ";
    [System.NonSerialized]
    public static string str_suggestRent8 = "月租增加 {0} 因为你拥有的相似财产。 ";
    [System.NonSerialized]
    public static string str_suggestRent9 = "没有建议...";
    [System.NonSerialized]
    public static string str_ForSale = " 待售";
    [System.NonSerialized]
    public static string str_priceBought = "购买价";
    [System.NonSerialized]
    public static string str_priceSell = "预售价";
    [System.NonSerialized]
    public static string str_priceRent = "租";
    [System.NonSerialized]
    public static string str_townFrom = "城镇";
    [System.NonSerialized]
    public static string str_sellNow = "出售\n现在";
    [System.NonSerialized]
    public static string str_sold = "售出!";
    [System.NonSerialized]
    public static string str_noProperties = "没有财产。 ";
    [System.NonSerialized]
    public static string str_noBoats = "没有额外船只。 ";
    [System.NonSerialized]
    public static string str_ExpenseQuantity = "需要";
    [System.NonSerialized]
    public static string str_Repaired = "% 已修理";
    [System.NonSerialized]
    public static string str_ExpenseCost = "花费";
    [System.NonSerialized]
    public static string str_damage = "船只损伤";
    [System.NonSerialized]
    public static string str_buyNow = "购买\n现在";
    [System.NonSerialized]
    public static string str_fixNow = "修理\n现在";
    [System.NonSerialized]
    public static string str_divingGear = "驱动装置";
    [System.NonSerialized]
    public static string str_OK = "好的";
    [System.NonSerialized]
    public static string str_liferings = "救生圈";
    [System.NonSerialized]
    public static string str_camera = "照相机胶卷";
    [System.NonSerialized]
    public static string str_OwnedPercent = "% 拥有:";
    [System.NonSerialized]
    public static string str_clickAtOwner = "选择一个拥有者在地图上看他/她的财产。 ";
    [System.NonSerialized]
    public static string str_skipperName = "身份";
    [System.NonSerialized]
    public static string str_skipperRep = "声望";
    [System.NonSerialized]
    public static string str_skipperProgress = "进度";
    [System.NonSerialized]
    public static string str_skipperRank = "排名";
    [System.NonSerialized]
    public static string str_rank1 = "水兵";
    [System.NonSerialized]
    public static string str_rank2 = "大副";
    [System.NonSerialized]
    public static string str_rank3 = "水手长";
    [System.NonSerialized]
    public static string str_rank4 = "航行长";
    [System.NonSerialized]
    public static string str_rank5 = "舵手";
    [System.NonSerialized]
    public static string str_rank6 = "船长";
    [System.NonSerialized]
    public static string str_Boat_Speed = "航速";
    [System.NonSerialized]
    public static string str_Boat_Control = "控制";
    [System.NonSerialized]
    public static string str_Boat_Luxury = "豪华";
    [System.NonSerialized]
    public static string str_Boat_Cost = "花费";
    [System.NonSerialized]
    public static string str_Boat_Price = "价格:";
    [System.NonSerialized]
    public static string str_availMoney = "你有:";
    [System.NonSerialized]
    public static string str_owned = "拥有";
    [System.NonSerialized]
    public static string str_Mission0 = "旅行队照片";
    [System.NonSerialized]
    public static string str_Mission1 = "追上那游轮";
    [System.NonSerialized]
    public static string str_Mission2 = "海上拯救任务";
    [System.NonSerialized]
    public static string str_Mission3 = "前方风暴";
    [System.NonSerialized]
    public static string str_Mission4 = "海盗狩猎";
    [System.NonSerialized]
    public static string str_Mission5 = "寻找失踪幸存者";
    [System.NonSerialized]
    public static string str_MissionObjective0 = "[MISSION ALERT]\n你必须参加照相任务。 \n雷达会帮助你定位目标。 \n 有 {0} 需要摄制的目标:";
    [System.NonSerialized]
    public static string str_MissionObjective1 = "[MISSION ALERT]\n游轮在附近。 \n你船上的一个旅客必须赶上它。 \n雷达为你指路去游轮。 \n去尽快叫她上船。 ";
    [System.NonSerialized]
    public static string str_MissionObjective2 = "[MISSION ALERT]\n看啊， 一艘船爆炸了 前面水里漂浮着幸存者！ \n去用救生圈就他们。 \n.有{0}名幸存者待救援。 ";
    [System.NonSerialized]
    public static string str_MissionObjective3 = "[MISSION ALERT]\n前方有风暴阻挡了去下个港口的水道。 \n躲避飓风会给船只造成伤害。 \n注意雷达。 ";
    [System.NonSerialized]
    public static string str_MissionObjective4 = "[MISSION ALERT]\n这条水道很危险.海盗们会找你麻烦， 你必须躲过他们。 ";
    [System.NonSerialized]
    public static string str_suggest1 = "距离目的地: {0}里。  ";
    [System.NonSerialized]
    public static string str_suggest3 = "像公园散步一般!";
    [System.NonSerialized]
    public static string str_suggest4 = "并不简单， 但如果你抓紧点是可以做到的。 ";
    [System.NonSerialized]
    public static string str_suggest5 = "当前天气状况使你增速  于";
    [System.NonSerialized]
    public static string str_suggest6 = "船只的损伤使你减速 ";
    [System.NonSerialized]
    public static string str_suggest7 = "你得立刻修复损伤！ ";
    [System.NonSerialized]
    public static string str_suggest8 = "风使你增速 ";
    [System.NonSerialized]
    public static string str_suggest9 = "你得加紧！ 路上别乱闲荡。 ";
    [System.NonSerialized]
    public static string str_suggest10 = "任务失败将扣除你的奖励 : ";
    [System.NonSerialized]
    public static string str_suggest14 = "花销提醒: ";
    [System.NonSerialized]
    public static string str_suggest11 = "你得买照相机胶卷。  ";
    [System.NonSerialized]
    public static string str_suggest12 = "你得买救生圈。  ";
    [System.NonSerialized]
    public static string str_suggest13 = "购买潜水器具， 如果你想潜水寻宝。 ";
    [System.NonSerialized]
    public static string str_suggest15 = "时间估计: ";
    [System.NonSerialized]
    public static string str_tutorial_title = "欢迎上船！ ";
    [System.NonSerialized]
    public static string str_tutorial_text = "你需要帮助使你的第一个乘客上船吗?";
    [System.NonSerialized]
    public static string str_tutorial_tut1 = "我们试试在这个码头靠岸。 乘客正等着上船。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut2 = "使用箭头或WASD按键控制方向。 朝你前方红色的停靠点驶去。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut4 = "你现在可以靠岸了。  按橘色锚标开始靠岸。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut5 = "很好！ 现在朝你看见的海平面上的蓝色停靠点驶去。 这就是你的停靠点。 这就是你的停靠点。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut6 = "你能按又CTRL键立即停止加速。 注意左下方油门指示槽。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut7 = "只要你距离够近， 缆绳标就会出现。 \n按你想要的缆绳标把船系在港口或者抛下锚。 再次点击以释放。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut8a = "很好！ 你做的不错得到了{0}% 声望加成。 \n现在看看你的状态和收入然后按OK键。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut8b = "好吧， 因为恶劣的停靠， 你的声望一般会减少 {0}% 不过我这次就不罚你了。 \n检查你的状态然后点OK键。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut9 = "你现在看到了港口的大致景象。  游客们来回漫步， 其中一个将是你的下个乘客。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut10 = "左边的按钮: 照相机按钮回到普通视角。 船只按钮不带乘客离开港口。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut11 = "你迎来了第一个旅客！ 如果在指定时间内完成任务 你将获得 {0} 。 \n按OK回到船上。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut12 = "就是这样了， 你现在完全一个人。 带你的乘客到港口 {0} 短于 {1} 分钟。 \n按空格键随时打开菜单和地图。 ";
    [System.NonSerialized]
    public static string str_tutorial_tut13 = "你没带乘客一个人回到穿上。 我们说好的， 留你一个人让你尝试在你喜欢的港口练习靠岸。 \n 祝你接下来的探险顺利！ ";
    [System.NonSerialized]
    public static string str_tutorial_1 = "欢迎! 这格将会跳出帮助信息在你行进中时。 。 。 ";
    [System.NonSerialized]
    public static string str_tutorial_2 = "你的主要任务:\n前往最近的港口选择你的下一个乘客。 ";
    [System.NonSerialized]
    public static string str_tutorial_3 = "按下右下的下潜按钮 如果你想浮出水面。 ";
    [System.NonSerialized]
    public static string str_tutorial_4 = "滑动鼠标中键放大和缩小。  按下左键时旋转。 点击任意旋转标签以近距离检查游客。 ";
    [System.NonSerialized]
    public static string str_tutorial_5 = "按下鼠标左键时旋转， 中键放大缩小。  F1到F4键控制视角。 ";
    [System.NonSerialized]
    public static string str_tutorial_6 = "你正靠近一个允许靠岸的港口。  如果你想靠岸就驶向红色靠岸点。 ";
    [System.NonSerialized]
    public static string str_tutorial_7 = "你的距离可以靠岸了。 如果你想在这个港口靠岸就按下抛锚标志。 ";
    [System.NonSerialized]
    public static string str_tutorial_8 = "驶向停靠点。  箭头键控制方向， 并加速减速。 \n注意左下角油门指示格。 ";
    [System.NonSerialized]
    public static string str_tutorial_9 = "按你想要的缆绳标把船系在港口或者抛下锚。 再次点击以释放。 ";
    [System.NonSerialized]
    public static string str_tutorial_0 = "确认你的船在停靠区域7秒限制内并至少有1根缆绳连接着。 ";
    [System.NonSerialized]
    public static string str_tutorial_A = "滑动鼠标中键放大缩小。  按住左键以 旋转视角。 \n找到最合适的游客按OK键带他/她上船";
    [System.NonSerialized]
    public static string str_tutorial_B = "你现在在停靠区之外。 ";
    [System.NonSerialized]
    public static string str_tutorial_C = "这次没有奖励！ 停靠到更近的港口 迎接另一个乘客。 ";
    [System.NonSerialized]
    public static string str_tutorial_D = "按空格键随时显示菜单 和地图。 ";
    [System.NonSerialized]
    public static string str_tutorial_E = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_F = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_G = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_I = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_J = "尝试驶出风暴区。 查看雷达。 ";
    [System.NonSerialized]
    public static string str_tutorial_K = "你正接近目标港口。 驶向旋转的锚靠岸。 ";
    [System.NonSerialized]
    public static string str_tutorial_M = "按“T”键打开/关闭油门 和更多操作。 ";
    [System.NonSerialized]
    public static string str_tutorial_N = "按右下下潜按键 如果你想下潜。 ";
    [System.NonSerialized]
    public static string str_tutorial_O = "查看右下的距离指示器以寻找宝藏。 路途中捡起宝藏。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysA = "箭头键转向。 鼠标左键加速。 \n只要橘色指示器在顶部， 财宝就在你的前方某处。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysB = "点击右键瞄准幸存者。 按下左键控制用力。 松开抛出救生圈。 松开抛出救生圈。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysC = "右键瞄准。 瞄准红色停靠区域。 左键扔出套索。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysD = "右键瞄准。 左键发射\n放大目标以使更好瞄准。 \n右CTRL 看海底。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysF = " 附近港口..";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysG = "再次点击右CTRL扬帆。 ";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysH = " Z， X键调整帆向。 ";
    [System.NonSerialized]
    public static string c_str0 = "根本前行不了！ 既然不能笔直逆风而行\n 改变舵向使风从一个角度吹来，  让帆再次扬起。 ";
    [System.NonSerialized]
    public static string c_str1 = "风在你后方了。 让帆基本垂直\n全速前进！ ";
    [System.NonSerialized]
    public static string c_str2 = "当迎风航行 (你迎风能够 驶到的最远距离）\n 使帆撑满以获得最快速度。 ";
    [System.NonSerialized]
    public static string c_str3 = "当侧风行驶(45度逆风航行）， \n 稍放一些帆以达到最高速度。 ";
    [System.NonSerialized]
    public static string c_str4 = "当横风行驶时 (船和风向成大概90度时）\n使帆小于45度以获得最大速度。 ";
    [System.NonSerialized]
    public static string c_str5 = "当侧顺风行驶时， 使帆成大概45度角， \n以达到最快速度。 ";
    [System.NonSerialized]
    public static string str_noPhotos = "相机没胶卷了！ \n放弃任务...";
    [System.NonSerialized]
    public static string str_shootFailed = "没照到";
    [System.NonSerialized]
    public static string str_shootOK = "好照片!";
    [System.NonSerialized]
    public static string str_allPhotos = "所有目标都成功照好了。 \n 去到你的目的地以完成任务。 ";
    [System.NonSerialized]
    public static string str_aborted = "你放弃了任务...";
    [System.NonSerialized]
    public static string str_needFilm = "如果你没胶卷了, 去花费菜单购买更多。 ";
    [System.NonSerialized]
    public static string str_remainingItems = "还有 {0} 个目标.";
    [System.NonSerialized]
    public static string _photo_Shark = "一只鲨鱼";
    [System.NonSerialized]
    public static string _photo_Ray = "一只鳐鱼";
    [System.NonSerialized]
    public static string _photo_Whale = "一只鲸鱼";
    [System.NonSerialized]
    public static string _photo_Dolphin = "一只海豚";
    [System.NonSerialized]
    public static string _photo_AncientStatue = "一个远古雕像";
    [System.NonSerialized]
    public static string _photo_TropicBird = "一只热带鸟";
    [System.NonSerialized]
    public static string _photo_WaterPlane = "一架水上飞机";
    [System.NonSerialized]
    public static string str_remainingSurvivors = "还有{0}幸存者。 ";
    [System.NonSerialized]
    public static string str_remainingOneSurvivor = "还有1个幸存者。 ";
    [System.NonSerialized]
    public static string str_allSurvivors = "所有幸存者已获救。 \n去你的目的地 从而完成任务。 ";
    [System.NonSerialized]
    public static string str_nomoreLiferings = "你没有救生圈了！ \n取消任务...";
    [System.NonSerialized]
    public static string str_needLiferings = "如果你需要更多救生圈, 去消费菜单购买它们。 ";
    [System.NonSerialized]
    public static string str_shipNear = "你离游轮很近。 找到轮船一边的黄色停靠站尽量靠近它。 ";
    [System.NonSerialized]
    public static string str_dockNear = "你离停靠站够近了。 \n瞄准射击以用个绳子和它挂接上。 ";
    [System.NonSerialized]
    public static string str_nomoreAttempts = "你没有机会了！ \n取消任务...";
    [System.NonSerialized]
    public static string str_docked = "你成功的停靠船了!";
    [System.NonSerialized]
    public static string str_undock_advice = "点击停靠球体以松开绳索。 \n 然后去你的目的地完成任务。 ";
    [System.NonSerialized]
    public static string str_stormOn = "你现在在风暴里，  小心驾驶尽一切办法远离旋风区域！ ";
    [System.NonSerialized]
    public static string str_stormOff = "风暴走开了。 \n去你的目的地以完成任务。 ";
    [System.NonSerialized]
    public static string str_piratesNear = "看啊! 你正进入海盗区。 \n小心海盗船， 他们会不择手段靠近你并对你的船只造成伤害。 ";
    [System.NonSerialized]
    public static string str_piratesEnd = "你离开海盗区域。 ";
    [System.NonSerialized]
    public static string str_TreasureQuest = "寻宝任务!";
    [System.NonSerialized]
    public static string str_treasure0 = "Salton 海放弃了一个神秘的星期一：在二次世界大战坠落在这里的战斗机的身份。 “这是黑水潜行”Wayne Walker中士说，  一种形容能进度极低以至于只有最有经验的潜水员才敢尝试的潜水术语。 ";
    [System.NonSerialized]
    public static string str_treasure1 = "当直升机在2009年4月1日往北飞行时， 主发动机失灵， 飞机坠落在海里。 全部4名近海旅客和2名机组人员死亡。 这片区域深度200英尺但是在西北普洛维敦士海峡急剧下降。 ";
    [System.NonSerialized]
    public static string str_treasure2 = "最早的几个加入废除奴隶制的水手之一的骨骸据说就埋藏在深海底。 骨头被严重腐蚀， 考古学家至今没有找到。 成为第一个发现它 并解开它的秘密的人。 ";
    [System.NonSerialized]
    public static string str_treasure3 = "这个新任务将带你进行刺激的冒险寻找黑胡子的宝箱。 考古学家现在怀疑 他们找到了海盗残忍的一个线索: 很可能是黑胡子的财宝被埋葬在 埃莉诺海的最深处。 ";
    [System.NonSerialized]
    public static string str_treasure4 = "考古学家发现一处玛雅人雕刻头颅揭示一个Peten地区鲜为人知的水下地点可能曾经是一个巨大的城市。 这个粉饰的雕塑被埋在那几个世纪。 你必须赶在那片地区的盗墓者找到宝藏并卖给黑市之前找到它。 ";
    [System.NonSerialized]
    public static string str_treasure5 = "死海卷轴是由972个犹太圣经和特别圣经的文件里聚集来的文字。  文字具有非常重要的宗教和历史意义。 近来有报道称潜水者找到证据说Adamin的海底有更多类似的卷轴。 ";
    [System.NonSerialized]
    public static string str_treasure6 = "Isla Sanna附近的那个地方据说是 纳粹把他们掠夺来的财宝沉入海底。 有些人说财宝是在德国1944从那个地方撤离时藏入海底的。  无数的考古学调查在那儿展开，  但是始终没能找到财宝。 ";
    [System.NonSerialized]
    public static string str_treasureGain = "成功完成任务将 奖励你金钱{0}.";
    [System.NonSerialized]
    public static string str_haveGear = "你当前潜水装备总共有{0}秒氧气。 你不用买任何潜水设备。  ";
    [System.NonSerialized]
    public static string str_nohaveGear = "去花费标签买潜水装备如果你想去寻找这个宝藏。  ";
    [System.NonSerialized]
    public static string str_notenoughGear = "你当前潜水装备总共有{0}秒氧气。  ";
    [System.NonSerialized]
    public static string str_fillGear = "你能用{0}钱把它装满氧气. 去花费标签买潜水装备。  ";
    [System.NonSerialized]
    public static string str_treasureFollowRadar = "使用雷达寻找潜水点 并尽可能的靠近它。 ";
    [System.NonSerialized]
    public static string str_oxygene = "供氧";
    [System.NonSerialized]
    public static string str_depth = "死亡";
    [System.NonSerialized]
    public static string str_outofoxygene = "寻宝探险放弃， 因为你没氧气了！  \n去最近的港口。 ";
    [System.NonSerialized]
    public static string str_diveAborted = "你放弃了寻宝探险。  \n 去最近的港口。 ";
    [System.NonSerialized]
    public static string str_diveSuccess = "寻宝任务成功！ 你得到金钱: {0} \n现在， 去最近的港口。 ";
    [System.NonSerialized]
    public static string str_BoundsReached = "你到达海底区域界限...";
    [System.NonSerialized]
    public static string str_treasureSeek = "寻宝探险! 注意雷达 找到下潜点...";
    [System.NonSerialized]
    public static string str_earningsBreakdown = "收入崩溃：";
    [System.NonSerialized]
    public static string str_statistics = "统计数值:";
    [System.NonSerialized]
    public static string c_str10a = "靠岸技术指数 : ";
    [System.NonSerialized]
    public static string c_str10b = "%\n时间 : {0} 秒";
    [System.NonSerialized]
    public static string c_str10c = "\n声望增加 : ";
    [System.NonSerialized]
    public static string c_str10d = "\n声望减少 : ";
    [System.NonSerialized]
    public static string c_str12a = "顾客费用 : ";
    [System.NonSerialized]
    public static string c_str12b = "\n失败任务扣除 : ";
    [System.NonSerialized]
    public static string c_str12c = "\n租金收入 : ";
    [System.NonSerialized]
    public static string c_str12d = "\n船只许可证收入 : ";
    [System.NonSerialized]
    public static string c_str12e = "\n港口费 : ";
    [System.NonSerialized]
    public static string c_str12f = "合计 : ";
    [System.NonSerialized]
    public static string c_str12g = "\n乘客弃船！  你这次没有收入。 ";
    [System.NonSerialized]
    public static string str_notEnoughToDock = "注意: 你没有足够金钱 支付这个港口的停船费！ ";
    [System.NonSerialized]
    public static string moneySymbol = "¢";
    [System.NonSerialized]
    public static string str_backToWater = "回到水里 {0} 秒...";
    [System.NonSerialized]
    public static string str_resetPosition = "按“R”重置你的位置。 ";
    [System.NonSerialized]
    public static string str_outOfBounds = "你驶出世界界限...";
    [System.NonSerialized]
    public static string str_sinking = "船只因过多的伤害开始下沉\n 修复将花费{0}。 \n你现在将会被传送到最近的船坞。 。 。 ";
    [System.NonSerialized]
    public static string str_savingHighScore = "请稍等...\n保存荣誉榜...";
    [System.NonSerialized]
    public static string str_savingPreferences = "请稍等...\n保存游戏设置...";
    [System.NonSerialized]
    public static string str_please_wait = "请等待...";
    [System.NonSerialized]
    public static string str_exiting = "退出游戏";
    [System.NonSerialized]
    public static string str_areYouSure = "自上个检查站所有进度将丢失。 你确定吗?";
    [System.NonSerialized]
    public static string str_NoGameSaved = "没有保存过的游戏。 ";
    [System.NonSerialized]
    public static string c_str11 = "旅途失败\n操作已到时。 ";
    [System.NonSerialized]
    public static string str_ControlsHelp = "游戏控制";
    [System.NonSerialized]
    public static string str_Continue = "继续..";
    [System.NonSerialized]
    public static string str_backToMenu = "返回菜单";
    [System.NonSerialized]
    public static string str_checkpoint = "游戏已保存";
    [System.NonSerialized]
    public static string str_only_port = "你只能在港口买新船。 ";
    [System.NonSerialized]
    public static string str_terminateGame = "你没钱了! 旅途到此结束...";
    [System.NonSerialized]
    public static string _orbit_camera = "旋转视角";
    [System.NonSerialized]
    public static string _action_camera = "动作视角";
    [System.NonSerialized]
    public static string _onboard_camera = "船上视角";
    [System.NonSerialized]
    public static string _firstperson_camera = "第一人称视角";
    [System.NonSerialized]
    public static string str_port0 = "珊瑚湾";
    [System.NonSerialized]
    public static string str_port1 = "Kallinigo";
    [System.NonSerialized]
    public static string str_port2 = "Canouan";
    [System.NonSerialized]
    public static string str_port3 = "Port-Au-Vins";
    [System.NonSerialized]
    public static string str_port4 = "Turtle Bay";
    [System.NonSerialized]
    public static string str_port5 = "Yokataan";
    [System.NonSerialized]
    public static string str_port6 = "Vendi bar";
    [System.NonSerialized]
    public static string str_port7 = "Cabo Wabo";
    [System.NonSerialized]
    public static string str_port8 = "Waters Edge";
    [System.NonSerialized]
    public static string str_port9 = "Taku";
    [System.NonSerialized]
    public static string str_port10 = "Ichiban";
    [System.NonSerialized]
    public static string str_port11 = "Tako Kichi";
    [System.NonSerialized]
    public static string str_port12 = "Waikiki";
    [System.NonSerialized]
    public static string str_port13 = "Tempest Bay";
    [System.NonSerialized]
    public static string str_port14 = "Paddy West";
    [System.NonSerialized]
    public static string str_port15 = "Hana Mae";
    [System.NonSerialized]
    public static string str_port16 = "Bucaroo";
    [System.NonSerialized]
    public static string str_port17 = "Crows Nest";
    [System.NonSerialized]
    public static string str_port18 = "Catallina";
    [System.NonSerialized]
    public static string str_port19 = "Vera Cruise";
    [System.NonSerialized]
    public static string str_port20 = "La Ballina";
    [System.NonSerialized]
    public static string str_port21 = "Pacifico";
    [System.NonSerialized]
    public static string str_port22 = "Cruz del Sur";
    [System.NonSerialized]
    public static string str_port23 = "Shangri-La Tower";
    [System.NonSerialized]
    public static string str_port24 = "Venom Tower";
    [System.NonSerialized]
    public static string str_port25 = "Hyperion Tower";
    [System.NonSerialized]
    public static string str_port26 = "Rosetta Stone";
    [System.NonSerialized]
    public static string str_port27 = "Lilimar";
    [System.NonSerialized]
    public static string str_port28 = "Zephyr Moon";
    [System.NonSerialized]
    public static string str_port29 = "Puk Pyramid";
    [System.NonSerialized]
    public static string str_port30 = "Saga Temple";
    [System.NonSerialized]
    public static string str_port31 = "Pakaa Temple";
    [System.NonSerialized]
    public static string str_port32 = "Samora Temple";
    [System.NonSerialized]
    public static string str_port33 = "Rama Temple";
    [System.NonSerialized]
    public static string str_port34 = "Naxos Temple";
    [System.NonSerialized]
    public static string str_port35 = "Happy Valley";
    [System.NonSerialized]
    public static string str_port36 = "Brizzy Bee";
    [System.NonSerialized]
    public static string str_port37 = "Caledonia";
    [System.NonSerialized]
    public static string str_port38 = "Lands End";
    [System.NonSerialized]
    public static string str_port39 = "Blue Lagoon";
    [System.NonSerialized]
    public static string str_port40 = "BluFish Place";
    [System.NonSerialized]
    public static string str_port41 = "Saint Bernard";
    [System.NonSerialized]
    public static string str_port42 = "Cafe au Lake";
    [System.NonSerialized]
    public static string str_port43 = "Cazun Reef";
    [System.NonSerialized]
    public static string str_port44 = "Coco Solo";
    [System.NonSerialized]
    public static string str_port45 = "Four Seasons";
    [System.NonSerialized]
    public static string str_port46 = "Le Mirage";
    [System.NonSerialized]
    public static string str_port47 = "El Paradis";
    [System.NonSerialized]
    public static string str_port48 = "Jalapeno";
    [System.NonSerialized]
    public static string str_port49 = "Pura Vida";
    [System.NonSerialized]
    public static string str_port50 = "Casino Palace";
    [System.NonSerialized]
    public static string str_port51 = "The Majestic";
    /// <summary>
    /// The static fields below have no initializer. They hold 0, false or null until Awake assigns
    /// them.
    /// </summary>
    public static int _player_hero;
    /// <summary>
    /// Set to 0 in Awake, then replaced by the stored "Game Level" integer for a returning player.
    /// </summary>
    public static int _game_level;
    /// <summary>
    /// Holds an integer style index. Its default of 0 lines up with GAMESTYLE.DEFAULT, the enum's
    /// first member.
    /// </summary>
    public static int _game_style;
    public static bool _game_shadows;
    public static bool _game_AA;
    public static bool _game_DOF;
    /// <summary>
    /// Set to true in Awake and not changed anywhere else in this class.
    /// </summary>
    public static bool _new_game;
    /// <summary>
    /// Reset to empty in Awake and never loaded from preferences here.
    /// </summary>
    public static string _user_settings;
    /// <summary>
    /// Set in Awake: false when a "Player Name" key exists after the version check, true otherwise.
    /// A version mismatch therefore always produces a first run, because the wipe removes that key.
    /// </summary>
    public static bool _firstTime;
    /// <summary>
    /// Reset to false on every Awake, so whatever value it had before the component woke again is
    /// lost.
    /// </summary>
    public static bool _backFromGame;
    /// <summary>
    /// Not assigned anywhere in this class, so it keeps its default of 0f unless other code sets
    /// it.
    /// </summary>
    public static float _ms_we_buy_boat_sensor_hack;
    /// <summary>
    /// Members take the values 0 to 4 in order: DEFAULT 0, TROPIC 1, CINEMATIC 2, OLDSTYLE 3,
    /// UNDERWATER 4.
    /// </summary>
    public enum GAMESTYLE { DEFAULT, TROPIC, CINEMATIC, OLDSTYLE, UNDERWATER }
    /// <summary>
    /// Runs when Unity wakes this component. The defaults are set first, so a returning player's
    /// saved values can overwrite them afterwards. A wiped or first-time install keeps the
    /// defaults: hero 0, level 0, style 0, shadows on, anti-aliasing and depth of field off.
    /// </summary>
    public virtual void Awake() {
        _player_hero = 0;
        _playerName = string.Empty;
        // This value is both the shown version and the key for the wipe check below. Changing it
        // causes every existing install to lose all its saved preferences the next time it starts.
        _version = "v.1.0.43";
        _new_game = true;
        _backFromGame = false;
        _game_level = 0;
        _game_style = 0;
        _game_shadows = true;
        _game_AA = false;
        _game_DOF = false;
        _user_settings = string.Empty;
        // GetString returns an empty string when the key is missing. On a fresh install the
        // comparison is therefore "" against "v.1.0.43", which differs and triggers the wipe.
        var installedVersion = PlayerPrefs.GetString("TGL Version");
        Debug.Log((("@@ STARTGAME: installed version: " + installedVersion) + ", this version: " + _version));
        // Plain string inequality, so any difference at all triggers the wipe, whether the stored
        // stamp is older, newer or just empty.
        if (installedVersion != _version) {
            // Removes every PlayerPrefs key, not only the ones read below. Because this happens
            // before the HasKey check, a mismatched install is always treated as a first run.
            PlayerPrefs.DeleteAll();
        }
        // The presence of the player name key alone decides between a returning player and a first
        // run. The other keys are not checked before they are read.
        if (PlayerPrefs.HasKey("Player Name")) {
            _firstTime = false;
            _playerName = PlayerPrefs.GetString("Player Name");
            // GetInt returns 0 for a missing key, so a saved name with no level or style entry
            // still gives level 0 and style 0.
            _game_level = PlayerPrefs.GetInt("Game Level");
            _game_style = PlayerPrefs.GetInt("Game Style");
            // Only a stored value of exactly 1 turns the option on. A missing key reads as 0 and
            // turns it off, so shadows can end up off even though the default set above was on.
            if (1 == PlayerPrefs.GetInt("Game Shadows")) {
                _game_shadows = true;
            } else {
                _game_shadows = false;
            }
            // Same rule as shadows: only a stored 1 enables anti-aliasing, and any other value,
            // including a missing key, disables it.
            if (1 == PlayerPrefs.GetInt("Game AA")) {
                _game_AA = true;
            } else {
                _game_AA = false;
            }
            // Same rule for depth of field: only a stored 1 enables it.
            if (1 == PlayerPrefs.GetInt("Game DOF")) {
                _game_DOF = true;
            } else {
                _game_DOF = false;
            }
            // Logs the loaded name, level and style so the restored settings can be checked in the
            // console.
            Debug.Log(((("@@ Old User: Version: " + _version) + "  Name: " + _playerName) + "  Level: " + _game_level) + " Style:  " + _game_style);
        } else {
            // No saved name was found, so every value keeps the default set at the top of Awake,
            // and the player name stays empty.
            _firstTime = true;
            Debug.Log(((("@@ STARTGAME: First time: Version: " + _version) + "  Name: " + _playerName) + "  Level: " + _game_level) + " Style:  " + _game_style);
        }
    }
    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public virtual void Main() {
    }
}
