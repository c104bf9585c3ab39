/// <summary>
/// Holds the string keys for player properties kept on NetObject. Callers such as PropMgr pass them
/// to getters like GetLong and GetShort, and to RegProChanged and UnReg to watch for changes.
/// PropertySynInfo has no members.
/// </summary>
public class PropertySynInfo
{
    
}


/// <summary>
/// Each value is the key used with NetObject getters. Lookups use the value, so changing a value
/// changes the property it reads.
/// </summary>
public class PropertyNames
{
    public const string Name = "Name";
    public const string FreeChangeName = "FreeChangeName";
    /// <summary>
    /// PropMgr compares this with the main role's value to tell the local player from others.
    /// </summary>
    public const string Uid = "Uid";
    public const string Sex = "Sex";
    public const string HeadId = "HeadId";
    public const string Head = "Head";
    
	public const string DeskID = "DeskID";
	/// <summary>
	/// Read with GetShort as a 0-based seat. PropMgr uses it directly to index panelGunList, and
	/// adds 1 when comparing it with bomb messages.
	/// </summary>
	public const string SeatID = "SeatID";
	public const string Gold = "Gold";
    public const string Diamond = "Diamond";
    public const string Level = "Level";
    
	public const string BatteryInUse = "BatteryInUse";
	public const string BulletValue = "BulletValue";
    public const string NBulletValue = "";
    public const string BulletLevel = "BulletLevel";
    public const string BatterySkill = "BatterySkill";
    
    public const string VipLevel = "VipLevel";
    public const string InfoBgInUse = "InfoBgInUse";
    
    public const string TotalRechargeAmount = "TotalRechargeAmount";    
    public const string MonthCardExpireDate = "MonthCardExpireDate"; 
    public const string GetMonthCardDate = "GetMonthCardDate";    
    
    public const string ColorGold = "ColorGold";  
    public const string ColorTicket = "ColorTicket";
    public const string KillColorFish = "KillColorFish";

    public const string LockFish = "LockFish";
    /// <summary>
    /// Read with GetLong and watched for changes. PropMgr treats a value above zero as an active
    /// lock, and zero or below as an ended one.
    /// </summary>
    public const string LockEnd = "LockEnd";
    /// <summary>
    /// The key text is FolowTarget, spelled differently from the constant name, so searches for the
    /// key must use that exact text.
    /// </summary>
    public const string FollowTarget = "FolowTarget";
    /// <summary>
    /// PropMgr only checks whether this value is non-null; players who have one go down the robot
    /// lock path.
    /// </summary>
    public const string Overtaker = "Overtaker";    

    public const string TitleId = "TitleId";

    public const string HaveBombScore = "HaveBombScore";
    public const string UseBombScore = "UseBombScore";

    // 局内射击统计数据
    public const string HitFishScore = "HitFishScore";    
    
    // 连续签到天数
    public const string ContinuousSignInDays = "ContinuousSignInDays";
    // 已领取连续签到奖励的天数
    public const string ContinousSignInAwardedDays = "ContinousSignInAwardedDays";

    // 累计登陆天数
    public const string AccumulatedSignInDays = "AccumulatedSignInDays";
    // 已领取累计签到奖励的天数
    public const string AccumulatedSignInAwardedDays = "AccumulatedSignInAwardedDays";

    // 是否自动领取vip签到奖励
    public const string AutoShowSignIn = "AutoShowSignIn";
   
    // 支持大礼包的单日上线可以购买的支持版本
    public const string SupportVersion = "SupportVersion";
    public const string SupportGiftId = "SupportGiftId";
    
    public const string LimitVersion = "LimitVersion";

    // 救济金
    public const string DayReliefCount = "DayReliefCount";

    // 返利活动的状态
    public const string rechargeRebateStatus = "rechargeRebateStatus";
    public const string recharge4Rebate = "recharge4Rebate";
    // 返利活动是否已经提醒过
    public const string showRechargeRebate = "showRechargeRebate";

    // 限时成就活动获得的成就点数
    public const string AchievementPoint = "AchievementPoint";

    
    public const string Sign = "Sign";

    /// <summary>
    /// The key text is Exp, not the constant name.
    /// </summary>
    public const string CurExp = "Exp";

    // 是否已经显示过弹窗
    public const string ShowPopNotice = "ShowPopNotice";

    //玩家已经在线的时间
    public const string OnlineTimeBefore = "OnlineTime";
    //领取的在线奖励的id
    public const string OnlineGiftID = "OnlineGiftId";

    // 永久自动开火结束时间
    public const string AutoFireEnd = "AutoFireEnd";

    public const string AlreadyRecharged = "AlreadyRecharged";

    public const string LastLoginOnlineTime = "LastLoginOnlineTime";

    public const string IsNew = "IsNew";
    
    // 兵法充值活动获得的书剑书简数量
    public const string ArenaCoin = "ArenaCoin";

    // 龙门客栈竞技场积分
    public const string ArenaScore = "ArenaScore";

    // 兵法的弹药数量
    public const string Ammo = "BombCoin";

    // 兵法的武圣红石数量
    public const string SpiritStoneScore = "SpiritStoneScore";

    // 新手奖励活动的剩余时间
    public const string RookieActLeftTime = "RookieActLeftTime";
}
