public enum SlotKind
{
    Head,    //头盔
    Clothes, //铠甲
    Wrist,   //护手
    Token,   //下坠, arm_slot3
}
