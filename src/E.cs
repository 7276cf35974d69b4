namespace E
{
    /// <summary>
    /// Names that the scripts compare with GameObject and item names through ToString(), so each
    /// member must be spelled exactly as the object or item it stands for.
    /// </summary>
    public enum Item
    {
        Item_bluelens,
        Item_circlebulb,
        Item_claw,
        Item_cup,
        Item_deadKey,
        Item_dryIce,
        Item_failKey,
        Item_glasses,
        Item_gloves,
        Item_graylens,
        Item_greenKey,
        Item_greenlens,
        Item_heavenKey,
        Item_hook,
        Item_key,
        Item_knifePiece,
        Item_magnet,
        Item_nail,
        Item_neodymiumMagnet,
        Item_oldKey,
        Item_paper,
        Item_pench,
        Item_pendent,
        Item_purplelens,
        Item_redlens,
        Item_rulerDoubleSided,
        Item_rulerDust,
        Item_skybluelens,
        Item_smallKey,
        Item_stoneObsidian,
        Item_tongs,
        Item_waterCup,
        Item_whitelens,
        Item_yellowKey,
        Item_yellowkey,
        Item_yellowlens
    }

    public enum Puzzle
    {
        Lights,
        RustsLocker
    }

    namespace SceneObject
    {
        public enum Door
        {
            Door_to_Die,
            Door_to_Die2,
            Door_to_Lock,
            Door_to_clear,
            Door_to_clear_1,
            Door_to_clear_2,
            Door_to_room1,
            Door_to_room2,
            Door_to_room3,
            Door_to_room4,
            GlassDoor_to_clear
        }
    }
}
