/*
 * Holds the item names for four languages as static string arrays, one entry per item position.
 * When a language is applied, LocalizeManager copies one whole array into its localizeData list,
 * and GetSwordName then reads that list by index. The same index must therefore name the same item
 * in every array, because switching language swaps only the array while callers keep their
 * indexes. The arrays are public and can be changed at run time, and nothing here checks that
 * their lengths agree.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeData : MonoBehaviour
{
  /// <summary>
  /// Korean names, copied when SelectLanguage.Korean is applied; the order of entries fixes each
  /// item's index, which the other three arrays must follow.
  /// </summary>
  public static string[] nameKorean = { "모험가의 검", "요정족 검", "저주받은 검", "블랙 시클", "팔치온", "은검", "다마스커스", "라바 소드", "오리하루콘 검", "구울왕의 검", "오크족 검", "고대의 검", "그랜드 샴서", "명인의 칼", "잊혀진 검", "아라크네의 검", "싸울아비 검", "마법사 검", "리자드맨 검", "칼라드볼그", "손도끼", "양날 도끼", "오딘의 도끼", "고대의 도끼", "드워프 도끼", "몽환의 도끼", "산적 도끼", "화염 도끼", "오크족 도끼", "광전사의 도끼", "로우와", "소울 이터", "대검", "도플갱어 검", "흑기사 검", "오토클레르", "잊혀진 대검", "아조스", "문라이트", "운디네 검", "오우거 검", "침묵의 검", "프람베르그", "그림리퍼 검", "소드 브레이커", "그레이트 소드", "플랑베르주", "발록의 검", "모험가의 방패", "기사단 방패", "드워프 방패", "고대의 방패", "오크족 방패", "수호자의 방패", "해골 방패", "바이서스 방패", "미러 실드", "데이지", "음유시인의 방패", "수다스런 방패", "대도", "전투 도끼", "트롤 도끼", "미노타우르스 도끼", "빙결의 도끼", "황혼의 감시자", "부두술사 도끼", "어둠의 나침반", "커틀러스", "블랙 대거", "카토", "베초", "마법사 단검", "음유시인 단검", "비수", "리치의 눈물", "미스릴 단검", "란슬롯", "바포메트 단검", "붉은 열쇠", "톱날 단도", "아론의 단검", "망고슈", "블랙 체이서", "활", "사냥꾼 활", "요정족 활", "하이엘프 활", "오크족 활", "이프리트 활", "풍룡의 활", "수룡의 활", "해머", "은 해머", "금 해머", "황금 열쇠", "마족의 징표", "행운의 단검", "드래곤 슬레이어", "문지기" };
  /// <summary>
  /// English names, used when neither a saved nor a system language is among the available ones. A
  /// new item has to be appended here and at the same position in the other three arrays, or names
  /// will shift onto the wrong items.
  /// </summary>
  public static string[] nameEnglish = { "Adventurer Sword", "Elf Sword", "Cursed Sword", "Black Sickle", "Falchion", "Silver Sword", "Damascus", "Lava Sword", "Orichalcon Sword", "Ghoul King Blade", "Orc Sword", "Ancient sword", "Grand Shamsheer", "Master's Knife", "Forgotten Sword", "Arachne Sword", "Ssaurabi Sword", "Wizard Sword", "Lizardman Sword", "Caladbolg", "Hand Axe", "Double Bit Axe", "Odin's Axe", "Ancient Axe", "Dwarf Axe", "Visional Axe", "Bandit Axe", "Flame Axe", "Orc Axe", "Berserker Axe", "Rouwa", "Soul Eater", "Long Sword", "Doppelganger Sword", "Black Knight Sword", "Haute-Claire", "Forgotten Long Sword", "Azoth", "Moon Light", "Undine Sword", "Ogre Sword", "Sword Of Silence", "Flamberge", "Grim Reaper Sword", "Sword Breaker", "Great Sword", "Flamberge", "Balok Sword", "Adventurer's Shield", "Knight's Shield", "Dwarf Shield", "Ancient Shield", "Orc Shield", "Guardian's Shield", "Skeleton Shield", "Baisus Shield", "Mirror Shield", "Daisy", "Troubadour Shield", "Talkative Shield", "Giant Axe", "Battle Axe", "Troll Axe", "Minotauros Axe", "Ice Axe", "Twilight Observer", "Voodoo Axe", "Dark Compass", "Cutlass", "Black Dagger", "Kato", "Becho", "Wizard Dagger", "Bard's Knife", "Bisu", "Lich's Tears", "Mithril Dagger", "Lancelot", "Baphomet Dagger", "Red Key", "Serrated Dirk", "Aron Dagger", "Main Gauche", "Black Chaser", "Bow", "Hunter Bow", "Elf Bow", "High Elf Bow", "Orc Bow", "Ifrit Bow", "Wind Dragon Bow", "Blue Dragon Bow", "Hammer", "Siver Hammer", "Gold Hammer", "Golden Key", "Devil Mark", "Lucky Dagger", "Dragon Slayer", "Door Keeper" };
  /// <summary>
  /// Chinese names, copied when SelectLanguage.Chinese is applied; a missing entry here moves every
  /// later name onto the next item's index.
  /// </summary>
  public static string[] nameChinese = { "冒险者的剑", "精灵之剑", "被诅咒的剑", "黑镰刀", "弯刀", "银剑", "大马士革", "熔岩之剑", "鸭天锥剑", "食尸鬼王之刃", "兽人之剑", "古剑", "大沙姆", "大师的刀", "被遗忘的剑", "阿拉钦的剑", "索萨比剑", "魔剑", "蜥蜴人剑", "螺旋剑", "手斧", "双刃斧头", "奥丁的斧头", "古斧", "矮人斧头", "梦斧", "强盗斧", "火焰斧", "兽人斧头", "狂战士斧", "低斧", "噬魂者", "大剑", "分身之剑", "黑骑士剑", "奥托克勒", "被遗忘的大剑", "哦乔斯", "月光", "安丁之剑", "食人魔之剑", "沉默之剑", "火焰剑", "死神之剑", "破剑者", "伟大的剑", "千兆巴斯特", "炎魔之剑", "冒险者之盾", "圣堂武士之盾", "矮人盾", "古盾", "兽人之盾", "守护者之盾", "骷髅盾", "王国之盾", "反光盾牌", "雏菊", "吟游诗人的盾牌", "会说话的盾", "大斧", "战斧", "巨魔的斧", "牛头怪的斧头", "冰斧", "暮光怪物", "巫毒教的斧头", "黑色指南针", "短剑", "黑匕首", "巴特的剑", "宇宙巡航机", "巫师的匕首", "吟游诗人的匕首", "匕首", "巫妖的眼泪", "秘银匕首", "兰斯洛特", "巴弗灭的匕首", "红色键", "锯齿匕首", "阿隆的匕首", "挡剑", "黑色追逐者", "弓", "猎人弓", "精灵弓", "高等精灵弓", "兽人弓", "火精灵弓", "风龙弓", "水龙弓", "锤", "银锤", "金锤", "金钥匙", "天族令牌", "幸运匕首", "屠龙者", "门房" };
  /// <summary>
  /// Japanese names, copied when SelectLanguage.Japanese is applied; an index past the end of the
  /// copied list makes GetSwordName throw ArgumentOutOfRangeException.
  /// </summary>
  public static string[] nameJapanese = { "冒険の剣", "エルフ剣", "呪われた剣", "ブラックシックル", "ファルシオン", "銀剣", "ダマスカス", "溶岩剣", "オリハルコン剣", "グールキングズブレイド", "オークの剣", "古代の剣", "グランドシャムソ", "職人の剣", "忘れられた剣", "アラクネの剣", "サウルアビ剣", "マジックブレード", "リザードマン剣", "カラドボルグ", "手斧", "両刃斧", "オーディンの斧", "古代の斧", "ドワーフの斧", "夢幻の斧", "山賊斧", "炎斧", "オーク族斧", "バーサーカーの斧", "ロウと", "ソウルイーター", "ビッグソード", "ドッペルゲンガー剣", "黒騎士の剣", "オートクレール", "忘れられた大剣", "アーズス", "ムーンライト", "ウンディーネの剣", "オーガの剣", "沈黙の剣", "フランベルジェ", "死に神の剣", "ソードブレーカー", "グレートソード", "ギガバスター", "バルログの剣", "冒険の盾", "騎士団の盾", "ドワーフの盾", "古代の盾", "オーク族の盾", "守護者の盾", "スケルトン盾", "バイサス盾", "反射盾", "デイジー", "吟遊詩人の盾", "話す盾", "大斧", "バトルアックス", "トロール斧", "ミノタウロスの斧", "氷結の斧", "夕暮れのモニター", "埠頭師斧", "闇のコンパス", "カトラース", "ブラック大挙", "ベットジョー", "グラディウス", "ウィザード短剣", "吟遊詩人短剣", "短刀", "リッチの涙", "ミスリルダガー", "ランスロット", "バフォメット短剣", "赤い鍵", "鋸刃短刀", "アーロンの短剣", "マンゴーシュ", "ブラックチェイサー", "弓", "ハンター弓", "エルフの弓", "ハイエルフ弓", "オーク弓", "イフリートボウ", "風竜の弓", "水竜の弓", "ハンマー", "銀ハンマー", "金のハンマー", "黄金の鍵", "魔族の兆候", "幸運の短剣", "ドラゴンスレイヤー", "門番" };
}
