using static TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.Model
{
	/// <summary>
	/// イベントログ情報クラス
	/// </summary>
	public class EventLogInfo
	{
		/// <summary>
		/// ログ種別
		/// </summary>
		public EVENT_LOG_KIND Log_Kind;

		/// <summary>
		/// メッセージ種類
		/// </summary>
		public EVENT_LOG_MSG Msg_Kind;

		/// <summary>
		/// ログ内容
		/// </summary>
		public string Log_Content = string.Empty;

		/// <summary>
		/// JobID
		/// </summary>
		public string JobId = string.Empty;

		/// <summary>
		/// 操作ユーザ
		/// </summary>
		public string UserId = string.Empty; 

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EventLogInfo()
		{
			// Every other constructor chains here, so the user ID is always read when the object
			// is created, not when the log is written.
			UserId = Util.StorageProfileFunc.GetUserID();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="msgKind"></param>
		public EventLogInfo(EVENT_LOG_KIND kind, EVENT_LOG_MSG msgKind)
			: this()
		{
			this.Log_Kind = kind;
			this.Msg_Kind = msgKind;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="msgKind"></param>
		/// <param name="content"></param>
		public EventLogInfo(EVENT_LOG_KIND kind, EVENT_LOG_MSG msgKind, string content)
			: this(kind, msgKind)
		{
			this.Log_Content = content;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="msgKind"></param>
		/// <param name="content"></param>
		/// <param name="jobId"></param>
		public EventLogInfo(EVENT_LOG_KIND kind, EVENT_LOG_MSG msgKind, string content, string jobId)
			: this(kind, msgKind, content)
		{
			this.JobId = jobId;
		}

		/// <summary>
		/// 中断・再開ログ情報作成
		/// </summary>
		/// <param name="jobId"></param>
		/// <param name="isStart"></param>
		/// <param name="isNewJob"></param>
		/// <param name="doRelease"></param>
		/// <param name="oldState"></param>
		public EventLogInfo(
			string jobId, bool isStart, bool isNewJob,
			bool doRelease, Proc.Interface.Bean.SuspendJobBean.JOB_STATE oldState)
			: this()
		{
			this.JobId = jobId;

			// ログ種別でわける
			if (isNewJob)
			{
				this.Log_Kind = EVENT_LOG_KIND.CREATE_BATCH;
			}
			else if (doRelease)
			{
				this.Log_Kind = isStart ? EVENT_LOG_KIND.START_RELEASE : EVENT_LOG_KIND.END_RELEASE;
			}
			else
			{ 
				// TEST_ states log the same kinds as their normal states. Any other state leaves
				// Log_Kind at the enum's zero value. Msg_Kind is never set by this constructor.
				switch (oldState)
				{
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.SCAN:
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.TEST_SCAN:
						this.Log_Kind = isStart ? EVENT_LOG_KIND.START_SCAN : EVENT_LOG_KIND.END_SCAN;
						break;
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.INDEX:
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.TEST_INDEX:
						this.Log_Kind = isStart ? EVENT_LOG_KIND.START_INDEXING : EVENT_LOG_KIND.END_INDEXING;
						break;
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.QC:
					case Proc.Interface.Bean.SuspendJobBean.JOB_STATE.TEST_QC:
						this.Log_Kind = isStart ? EVENT_LOG_KIND.START_QC : EVENT_LOG_KIND.END_QC;
						break;
					default:
						break;
				}
			}
		}
	}
}
