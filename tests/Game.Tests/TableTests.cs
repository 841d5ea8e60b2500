/*
 * Checks how the config tables are parsed. Each test builds a fresh DownLoadDataManger on a new
 * GameObject and feeds it tab-separated text through LoadTable, one table name per text. It then
 * reads the parsed dictionaries. The last test also calls FinishLoad after every table is loaded
 * and checks the values it derives.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The parsing rules of the config tables (DownLoadDataManger.LoadTable / FinishLoad).</summary>
    public class TableTests
    {
        static DownLoadDataManger Tables(params string[] nameAndText)
        {
            DownLoadDataManger d = new GameObject("tables").AddComponent<DownLoadDataManger>();
            // Arguments come in name/text pairs, so i steps by two and each table is loaded in the
            // order given.
            for (int i = 0; i < nameAndText.Length; i += 2) d.LoadTable(nameAndText[i], nameAndText[i + 1]);
            return d;
        }

        [Fact]
        public void MissingColumnsReadAsZeroAndABadRowIsSkipped()
        {
            // Expected parse: the BOM and the CRLF ending are accepted, row 2 fails on "abc" and
            // is dropped, and the blank line yields nothing. Row 5 has only its id, so its other
            // columns read as zero.
            DownLoadDataManger d = Tables("LevelInfoPro", "\uFEFF1\t100\t3\r\n2\tabc\t3\n\n5\n");
            Assert.Equal(new[] { 1, 5 }, d.mLevelInfoProList.Keys);
            Assert.Equal(3, d.mLevelInfoProList[1].tUnLockTroopNum);
            Assert.Equal(0, d.mLevelInfoProList[5].tExp);
        }

        [Fact]
        public void RewardsReadTableTypeIdAndNumberAndDropWhatIsNotFound()
        {
            // Reward entries are type:id:number joined by '|'. 1:10001:5 finds item 10001, and
            // 5:4:100 resolves to user attribute 4. 1:99999:1 finds no item and "junk" does not
            // parse, so both are dropped, leaving two rewards.
            DownLoadDataManger d = Tables("UserAttrPro", "4\t银两", "ItemPro", "10001\t银票",
                "RuleRewardPro", "7\t1:10001:5|1:99999:1|junk|5:4:100");
            List<RewardGoodPro> rewards = d.mRuleRewardProList[7].mRewardGoodProList;
            Assert.Equal(2, rewards.Count);
            Assert.Same(d.mItemProList[10001], rewards[0].mCard);
            Assert.Equal(5, rewards[0].mRewardNum);
            Assert.Same(d.mUserAttrProList[(AttrType)4], rewards[1].mCard);
            Assert.Equal(100, rewards[1].mRewardNum);
        }

        [Fact]
        public void FinishLoadComputesTheMaximaAndTheFirstEliteGate()
        {
            // Expected results: max level 7 from ids 1, 7 and 3, and max pay sum 500. Max guide id
            // is 2 even with id 1 repeated. The first elite gate is 102, the last column of row
            // 1001, the lowest elite id.
            DownLoadDataManger d = Tables(
                "LevelInfoPro", "1\n7\n3",
                "GatePro", "101\n102\n103",
                "ElitePro", "1002\t\t\t\t1\t1\t\t0\t3\t3\t103\n1001\t\t\t\t1\t1\t\t0\t3\t3\t102\n5001\t\t\t\t0\t1\t\t0\t3\t3\t101",
                "EliteChapterPro", "1\t精英",
                "PaySumRewardPro", "1\t\t\t0\t500\n2\t\t\t0\t100",
                "GuidePro", "2\t1\n1\t1\n1\t2");
            d.FinishLoad();
            Assert.Equal(7, d.mUserMaxLv);
            Assert.Equal(500, d.mMaxPaySumGold);
            Assert.Equal(2, (int)d.mMaxGuideProId);
            Assert.Equal(102, d.mFirstEliteOpenGate.tId);
        }
    }
}
