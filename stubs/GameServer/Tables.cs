// Stand-in for the game server (plain: not the real game's rules): reads the few table columns it needs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// stubs/GameServer/tables/*.txt：一行一条，制表符分隔，列序同 DownLoadDataManger
    /// </summary>
    public class Tables
    {
        public readonly string Dir;
        private readonly Dictionary<string, List<string[]>> mRows = new Dictionary<string, List<string[]>>();

        public Tables(string dir)
        {
            Dir = Path.GetFullPath(dir);
        }

        /// <summary>
        /// 表所在文件夹的 file:// 地址，以 / 结尾
        /// </summary>
        public string Url
        {
            get { return new Uri(Dir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).AbsoluteUri; }
        }

        public List<string[]> Rows(string table)
        {
            lock (mRows)
            {
                List<string[]> rows;
                if (!mRows.TryGetValue(table, out rows))
                {
                    rows = new List<string[]>();
                    string path = Path.Combine(Dir, table + ".txt");
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllText(path).TrimStart('\uFEFF').Split('\n'))
                        {
                            if (line.Trim().Length > 0)
                            {
                                rows.Add(line.TrimEnd('\r').Split('\t'));
                            }
                        }
                    }
                    mRows[table] = rows;
                }
                return rows;
            }
        }

        public static int Int(string[] row, int col)
        {
            int v;
            return row != null && col < row.Length && int.TryParse(row[col].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public static string Str(string[] row, int col)
        {
            return row != null && col < row.Length ? row[col].Trim() : string.Empty;
        }

        /// <summary>
        /// 第一列为 id 的行；没有时 null
        /// </summary>
        public string[] Row(string table, int id)
        {
            return Rows(table).FirstOrDefault(r => Int(r, 0) == id);
        }

        public bool Has(string table, int id)
        {
            return Row(table, id) != null;
        }

        public List<int> Ids(string table)
        {
            return Rows(table).Select(r => Int(r, 0)).Distinct().ToList();
        }

        public int FirstId(string table)
        {
            List<int> ids = Ids(table);
            return ids.Count > 0 ? ids[0] : 0;
        }

        /// <summary>
        /// IntPro 的值，没有时用 def
        /// </summary>
        public int IntPro(int id, int def)
        {
            string[] row = Row("IntPro", id);
            return row != null ? Int(row, 1) : def;
        }

        /// <summary>
        /// "表类型:id:数量|..." 的奖励列表
        /// </summary>
        public static List<int[]> Rewards(string text)
        {
            List<int[]> list = new List<int[]>();
            foreach (string s in (text ?? string.Empty).Split('|'))
            {
                string[] arr = s.Split(':');
                if (arr.Length >= 3)
                {
                    list.Add(new int[] { Int(arr, 0), Int(arr, 1), Int(arr, 2) });
                }
            }
            return list;
        }

        /// <summary>
        /// RuleRewardPro 的奖励
        /// </summary>
        public List<int[]> RuleRewards(int ruleId)
        {
            return Rewards(Str(Row("RuleRewardPro", ruleId), 1));
        }
    }
}
