/// <summary>
/// Ten explicit audio ids are listed out of order: eight run from 1003 to 1022, plus 4014 and 4010.
/// </summary>
public enum UIAudioEnum
{
    common_popup_window = 1017,
    common_close_popup_window = 1015,
    common_remove_queue = 1018,
    common_add_queue = 1003,
    common_back = 1005,
    common_click_feedback = 1007,
    common_popup_small = 1016,
    map_change_chapter = 1022,
    map_stage_detail = 4014,
    battle_begin = 4010,
}
