// Working replacement for the high-score list component (TopScoreListContainer and TopScoreEntry)
// that the game shared over Xbox LIVE: lists of entries, best score first, saved and read back
// with a BinaryWriter / BinaryReader.
using System.Collections.Generic;
using System.IO;

namespace ElementalWizard
{
    public class TopScoreEntry
    {
        public TopScoreEntry(string gamertag, int score)
        {
            Gamertag = gamertag;
            Score = score;
        }

        public string Gamertag { get; }
        public int Score { get; }
        public int RankAtLastPageFill { get; private set; }

        internal void SetRank(int rank)
        {
            RankAtLastPageFill = rank;
        }
    }

    public class TopScoreListContainer
    {
        private readonly List<TopScoreEntry>[] lists;
        private readonly int maxEntries;

        public TopScoreListContainer(int listCount, int maxEntries)
        {
            this.maxEntries = maxEntries;
            lists = new List<TopScoreEntry>[listCount];
            for (int i = 0; i < listCount; i++)
            {
                lists[i] = new List<TopScoreEntry>();
            }
        }

        public TopScoreListContainer(BinaryReader reader)
            : this(reader.ReadInt32(), reader.ReadInt32())
        {
            foreach (List<TopScoreEntry> list in lists)
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    list.Add(new TopScoreEntry(reader.ReadString(), reader.ReadInt32()));
                }
            }
        }

        public void save(BinaryWriter writer)
        {
            writer.Write(lists.Length);
            writer.Write(maxEntries);
            foreach (List<TopScoreEntry> list in lists)
            {
                writer.Write(list.Count);
                foreach (TopScoreEntry entry in list)
                {
                    writer.Write(entry.Gamertag);
                    writer.Write(entry.Score);
                }
            }
        }

        public void addEntry(int listIndex, TopScoreEntry entry, OnlineDataSyncManager syncManager)
        {
            List<TopScoreEntry> list = lists[listIndex];
            int rank = 0;
            while (rank < list.Count && list[rank].Score >= entry.Score)
            {
                rank++;
            }
            list.Insert(rank, entry);
            if (list.Count > maxEntries)
            {
                list.RemoveAt(maxEntries);
            }
        }

        public int getFullListSize(int listIndex)
        {
            return lists[listIndex].Count;
        }

        public bool containsEntryForGamertag(int listIndex, string gamertag)
        {
            return lists[listIndex].Exists(entry => entry.Gamertag == gamertag);
        }

        public void fillPageFromFullList(int listIndex, int pageStart, TopScoreEntry[] page)
        {
            List<TopScoreEntry> list = lists[listIndex];
            for (int i = 0; i < page.Length; i++)
            {
                int rank = pageStart + i;
                page[i] = rank < list.Count ? list[rank] : null;
                page[i]?.SetRank(rank + 1);
            }
        }
    }
}
