/*
 * Maps the SQLite table ting_download twice. TingDownload holds only the stored columns.
 * TingDownloadInfo maps the same table and adds [Ignore] members that SQLite.Net leaves out of the
 * table: the PlayInfo parsed from TingJson, and the transfer's operation, status, byte counts and
 * cancellation source. Those members exist only in memory, so they are lost whenever the row is
 * read back from the table.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using SQLite.Net.Attributes;
using Windows.Networking.BackgroundTransfer;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// A row of the download table; ting_json holds the PlayInfo of the ting as JSON.
    /// </summary>
    [Table("ting_download")]
    public class TingDownload
    {
        /// <summary>
        /// The database assigns Id on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("id")]
        public int Id { get; set; }

        /// <summary>
        /// Indexed makes SQLite build an index on ting_id.
        /// </summary>
        [Column("ting_id"), Indexed]
        public string TingId { get; set; }

        [Column("title")]
        public string Title { get; set; }

        [Column("hash_code")]
        public string HashCode { get; set; }

        [Column("request_url")]
        public string RequestUrl { get; set; }

        [Column("desc")]
        public string Desc { get; set; }

        [Column("guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// A BackgroundTransferStatus value.
        /// </summary>
        [Column("state")]
        public int State { get; set; }

        [Column("ting_json")]
        public string TingJson { get; set; }
    }

    /// <summary>
    /// A download row as the lists show it, with its transfer while one runs.
    /// </summary>
    [Table("ting_download")]
    public class TingDownloadInfo : TingDownload
    {
        /// <summary>
        /// Caches the parsed TingJson. Once it is set, later changes to TingJson are not seen.
        /// </summary>
        private PlayInfo playInfo;

        public TingDownloadInfo()
        {
            // Each instance gets its own source, and no code here replaces it.
            CancelToken = new CancellationTokenSource();
        }

        [Ignore]
        public PlayInfo PlayInfo
        {
            // The JSON is parsed on the first read. A null TingJson gives null, and because the
            // cache stays null it is checked again on the next read.
            get { return playInfo ?? (playInfo = TingJson == null ? null : JsonConvert.DeserializeObject<PlayInfo>(TingJson)); }
        }

        [Ignore]
        public DownloadOperation DownloadOperation { get; set; }

        [Ignore]
        public CancellationTokenSource CancelToken { get; private set; }

        /// <summary>
        /// This in-memory status is separate from the stored State column.
        /// </summary>
        [Ignore]
        public BackgroundTransferStatus Status { get; set; }

        [Ignore]
        public ulong TotalBytes { get; set; }

        [Ignore]
        public ulong ReceiveBytes { get; set; }

        /// <summary>
        /// Cancel only signals the token. Any code that holds the token has to observe it.
        /// </summary>
        public void Cancel()
        {
            CancelToken.Cancel();
        }
    }
}
