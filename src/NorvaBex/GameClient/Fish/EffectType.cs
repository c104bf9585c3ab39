namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Effects EffectMgr can spawn; it maps each one to its prefab by name.
    /// </summary>
    public enum EffectType
    {
        UnKnown,
        BossBonusFishDieEffect,
        EFFECT_HUOZHONG,
        EFFECT_HEDAN_BOM,
        EFFECT_HEDAN_BOM_1,
        EFFECT_HEDAN_BOM_2,
        EFFECT_HEDAN_BOM_3,
        EFFECT_HEDAN_BOM_4,
        EFFECT_HEDAN_BOM_5,
        EFFECT_TONGBAOGUI_DEAD,
        EFFECT_TONGBAOGUI_HITFISH,
        EFFECT_TONGBAOGUI_PENGZHUANG,
        EFFECT_ROBBITYAN,
        EFFECT_YULEI_BOOM,
        HUOZHONG_DIEFISH,
    }
}
