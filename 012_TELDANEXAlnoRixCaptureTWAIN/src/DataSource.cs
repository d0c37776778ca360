/*
 * Wraps one TWAIN data source. It sends DSM triplets using the stored application and source
 * identities, and it translates the application's Settings and ScanSettingsInfo objects into
 * capability writes and back. Before a scan, NegotiateCapabilities selects a driver profile,
 * applies the scan settings and configures transfer, compression, marks, patch codes and assisted
 * scanning. Enable then starts the source, SetFileXfer names the output file from the current
 * index, and AfterScanSaveFile gathers per-image information for the save handler. Several readers
 * temporarily switch the driver's camera side or paper size to probe values and then write the
 * earlier values back. Settings and ScanParam are shared state: CurrentIndex, CurrentFileName,
 * StreamCountInfos and the assisted-scan flag are written by one method and read by another, and
 * failures surface as TwainException with a detail code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
	/// <summary>
	/// TWAINデータソースのラッパー
	/// </summary>
	internal class DataSource : IDisposable
	{
		#region Private Field

		/// <summary>
		/// 操作仕様内容をバインドするプロパティ。
		/// </summary>
		Settings m_settings;

		/// <summary>
		/// スキャン制御変数
		/// </summary>
		ScanParam scanParam;

		/// <summary>
		/// WPFメッセージフック
		/// </summary>
		WpfWindowMessageHook messageHook;

		/// <summary>
		/// データソース識別子
		/// </summary>
		Identity m_sourceId;

		/// <summary>
		/// IPC修正後画像保存処理用デリゲート
		/// </summary>
		DataSourceManager.AfterScanSaveFileHandler afterScanSaveFileEvent;

		/// <summary>
		/// AIQC紙間マーク/重送検知付属紙有りチェック用デリゲート
		/// </summary>
		DataSourceManager.CheckAiqcMarkHandler checkAiqcMarkEvent;

		/// <summary>
		/// アプリケーション識別子
		/// </summary>
		Identity m_applicationId;

		/// <summary>
		/// TWAIN内部状態遷移識別子
		/// </summary>
		TwainState m_twainSate;

		#endregion

		#region Public Field

		/// <summary>
		/// settings
		/// </summary>
		public Settings Settings
		{
			// Unlike the constructor, this setter stores null as given, and almost every method
			// here dereferences m_settings without a check.
			get { return m_settings; }
			set { m_settings = value; }
		}
		/// <summary>
		/// scanParams
		/// </summary>
		public ScanParam ScanParams
		{
			// Replacing this object also replaces the CurrentIndex, CurrentFileName and
			// StreamCountInfos that SetFileXfer, GetStreamInfo and AfterScanSaveFile pass between
			// each other.
			get { return scanParam; }
			set { scanParam = value; }
		}

		/// <summary>
		/// messageHook
		/// </summary>
		public WpfWindowMessageHook MessageHook
		{
			// Enable reads WindowHandle from this hook to parent the driver UI, so it must be
			// non-null before Enable is called.
			get { return messageHook; }
			set { messageHook = value; }
		}

		/// <summary>
		/// sourceId
		/// </summary>
		public Identity SourceId
		{
			// There is no setter: only the constructor assigns m_sourceId, and GetData leaves it
			// untouched, so every triplet from this instance addresses the source chosen at
			// construction.
			get { return m_sourceId; }
		}

		/// <summary>
		/// IPC修正後画像保存処理用デリゲート
		/// </summary>
		public DataSourceManager.AfterScanSaveFileHandler AfterScanSaveFileEvent
		{
			// While this stays null, AfterScanSaveFile skips source-stream handling, image-info
			// retrieval and saving entirely.
			get { return afterScanSaveFileEvent; }
			set { afterScanSaveFileEvent = value; }
		}
		/// <summary>
		/// AIQC紙間マーク/重送検知付属紙有りチェック用デリゲート
		/// </summary>
		public DataSourceManager.CheckAiqcMarkHandler CheckAiqcMarkEvent
		{
			// Optional: when null, SetTwainMarkSettings keeps the requested AIQC and multi-feed
			// marks without asking anyone whether the scanner supports them.
			get { return checkAiqcMarkEvent; }
			set { checkAiqcMarkEvent = value; }
		}

		#endregion

		/// <summary>
		/// TWAINデータソースのラッパーを初期化します。
		/// </summary>
		public DataSource(Identity applicationId, Identity sourceId,
							WpfWindowMessageHook messageHook,
							TwainState twainState,
							Settings settings
							)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The application identity is stored as given and passed as the origin of every
			// triplet this class sends.
			m_applicationId = applicationId;
			// The source identity kept here is whatever Clone returns; it is the destination of
			// every later triplet and the product name tested for special cases.
			m_sourceId = sourceId.Clone();
			this.messageHook = messageHook;

			// Both handlers start empty; callers attach them through the properties or GetData
			// before scanning.
			afterScanSaveFileEvent = null;

			checkAiqcMarkEvent = null;

			// A null settings argument yields a default Settings object, so later code can read
			// m_settings members without null checks.
			if (settings == null)
			{
				m_settings = new Settings();
			}
			else
			{
				m_settings = settings;
			}

			// スキャン制御変数初期化
			scanParam = new ScanParam();

			// ファイル名用にスキャンの開始インデックスをセットする
			scanParam.CurrentIndex = m_settings.StartIndex;

			// TWAIN内部状態
			m_twainSate = new TwainState(TwainConstants.TwainStateValue.PreSession);

			// Open compares twainSateValue of the object stored here, so the caller's state object
			// is what decides whether Open proceeds.
			m_twainSate = twainState;
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// TWAINデータソース破棄する。
		/// </summary>
		public void Dispose()
		{
			// Dispose(true) closes the source through Close; SuppressFinalize then stops the
			// finalizer, whose Dispose(false) path would do nothing further anyway.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// データソースマネージャをオープン処理する。
		/// </summary>
		internal TwainErrorCode Open()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Precondition: the shared state must report SourceManagerOpen. In any other state the
			// method returns Error without calling the DSM, so the source manager has to be opened
			// first.
			if (m_twainSate.twainSateValue != TwainConstants.TwainStateValue.SourceManagerOpen)
			{
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				return TwainErrorCode.Error;
			}
			// OpenDS is a DSM-level triplet, so the destination is IntPtr.Zero and the source
			// identity travels as the data argument, where the DSM can fill it in.
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsmIdentityExp(m_applicationId,
																						IntPtr.Zero,
																						DataGroup.Control,
																						DataArgumentType.Identity,
																						Message.OpenDS,
																						m_sourceId);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// データソースマネージャをクローズ処理する。
		/// </summary>
		internal TwainErrorCode Close()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// No state is checked here, so CloseDS is sent whenever Close runs, including from
			// Dispose after a failed or skipped Open; the DSM's return code is passed back
			// unchanged.
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsmIdentityExp(m_applicationId,
																						IntPtr.Zero,
																						DataGroup.Control,
																						DataArgumentType.Identity,
																						Message.CloseDS,
																						m_sourceId);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// スキャナ設定ダイアログを表示する。
		/// </summary>
		internal TwainErrorCode ShowScannerSettingsDialog(IntPtr windowHandle)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// EnableDSUIOnly asks the source to show its own settings dialog without starting an
			// acquisition. The dialog is shown (ShowUI 1), non-modal (ModalUI 0) and parented to
			// the given window.
			UserInterface userInterface = new UserInterface();
			userInterface.ShowUI = 1;
			userInterface.ModalUI = 0;
			userInterface.ParentHand = windowHandle;
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsUserInterfaceExp(m_applicationId,
																							m_sourceId,
																							DataGroup.Control,
																							DataArgumentType.UserInterface,
																							Message.EnableDSUIOnly,
																							userInterface);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// データソースのスキャンパラメーターを設定する
		/// </summary>
		/// <param name="isCurrentDo"></param>
		/// <param name="settedDriverProfileItem"></param>
		/// <param name="isScanMode"></param>
		/// <param name="settedScanSettingsInfo"></param>
		internal void NegotiateCapabilities(Boolean isCurrentDo,
										  DriverProfileItem settedDriverProfileItem,
										  Boolean isScanMode,
										  ScanSettingsInfo settedScanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// When isCurrentDo is false, a given profile is selected first, so the scan-settings
			// writes below land on top of that profile instead of the one the driver had.
			if (!isCurrentDo)
			{
				if (settedDriverProfileItem != null)
				{
					SetSelectedDriverProfile(settedDriverProfileItem);
				}
			}

			// スキャンを行う場合のみ、TWAIN設定情報に反映させる
			if (isScanMode)
			{
				// The scan settings are applied before the feeder state and stream counts are
				// read, because both reads depend on what those writes just changed. Indicators
				// are then turned off, and transfer mechanism, compression, error-message output,
				// marks and patch codes follow from m_settings.
				if (settedScanSettingsInfo != null)
				{
					DoSetScanSettingsInfo(settedScanSettingsInfo, false);
				}
				// フィーダーにセットされているかどうか、反映させる。
				TwainNative.GetTwainNative().IsFeedLoaded = GetFeedLoaded();
				// Divide Modeの場合の、表／裏の枚数取得。
				GetStreamInfo(settedScanSettingsInfo);

				// インジケータ表示
				Capability.SetCapability(Capabilities.Indicators, false, m_applicationId, m_sourceId, false);

				// 画像データ転送方式の設定値
				Capability.SetCapability(Capabilities.IXferMech, (Int16)m_settings.TransferType, m_applicationId, m_sourceId, false);

				// 圧縮形式
				Capability.SetCapability(Capabilities.ICompression, (Int16)m_settings.CompressionType, m_applicationId, m_sourceId, false);

				// JPEG品質の設定
				if (m_settings.FileFormatType == TwainConstants.FileFormatType.JPEG)
				{
					// JPEG quality is written only for JPEG output over file transfer; with native
					// or memory transfer the quality setting is not sent at all.
					if (m_settings.TransferType == TwainConstants.TransferType.File)
					{
						Capability.SetCapability(Capabilities.Jpegquality, (Int16)m_settings.JpegQuality, m_applicationId, m_sourceId, false);
					}
				}

				// エラーメッセージ出力
				Capability.SetCapability(Capabilities.ExtOutErrorMsg, m_settings.IsOutErroMsg, m_applicationId, m_sourceId, false);

				// Twainのマーク制御を設定情報にセットする。
				SetTwainMarkSettings(m_settings);

				// Twainのバーコード制御を設定情報にセットする。
				SetTwainPatchCodeSettings(m_settings);

				// ASC修正をする場合のみAssitant Scanを有効にする。
				if (m_settings.ASCSetting.IsAfterScanCorrectionEnable && m_settings.ASCSetting.IsASCScan)
				{
					// Precondition for after-scan correction scans: the source's sRGB extension
					// must be off. If it reads true, the scan is refused with ASCCheckSRGBError
					// before assisted mode is switched on.
					Boolean isSRGBEnable = Capability.GetBoolCapability(Capabilities.ExtSRGB, m_applicationId, m_sourceId, true, false);

					if (isSRGBEnable)
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.ASCCheckSRGBError, TwainErrorCode.Error);
						throw twainException;
					}

					// A correction scan of a saved raw image forces assisted scan mode 1, ignoring
					// the AssistedScanMode value from settings.
					Capability.SetCapability(Capabilities.ExtAssistedScanMode, (Int16)1, m_applicationId, m_sourceId, false);
				}
				else
				{
					// In every other case the mode comes straight from settings, for example 0
					// when settings.AssistedScanMode is 0.
					Capability.SetCapability(Capabilities.ExtAssistedScanMode, (Int16)m_settings.AssistedScanMode, m_applicationId, m_sourceId, false);
				}

				// 解像度情報をチェックする。
				if (m_settings.IsCheckResolution)
				{
					// モデルによって、解像度値はドライバ側のみからしか取得できない。
					ScanSettingsInfo twainCheckResolutions = GetScanSettingsInfo(null, TwainConstants.GetScanSettingsInfoMode.OnlyGetResolution);
					// 解像度値の設定値と読取方式一覧から値を抽出し、チェックをする
					CheckResolutions(twainCheckResolutions);
				}
			}

			// When IsCheckResolution is set, the resolutions are read in OnlyGetResolution mode
			// and CheckResolutions rejects any value under 200. A camera that cannot be switched
			// also fails here, because its resolution reads as 0.
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// Twain修正後イメージ保存の設定をする
		/// </summary>
		internal TwainSourceStream SetAfterScanCorrectionSettings(ASCSettings aSCSetting, ScanSettingsInfo settedScanSettingsInfo, ref IntPtr sourceImageHandle, ref IntPtr sourceInfoHandle)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			TwainSourceStream twainSourceStream = null;

			// With correction disabled, nothing is configured and null is returned. Callers must
			// handle a null stream.
			if (m_settings.ASCSetting.IsAfterScanCorrectionEnable)
			{
				// The flag is stored in scanParam because SourceStreamFileProcess later requires
				// it, together with IsASCDriverSupport, before saving any raw data. A null
				// settings object counts as not enabled.
				scanParam.IsAssistedScanEnableFromScanSettings = settedScanSettingsInfo != null && Utilities.IsAssistedScanEnableFromScanSettings(settedScanSettingsInfo);

				if (scanParam.IsAssistedScanEnableFromScanSettings)
				{
					if (aSCSetting.IsASCScan)
					{
						// Re-correction path: the stored raw image and info files next to
						// AscFilePath are loaded into global memory. The handles come back to the
						// caller through the ref parameters and are not freed here on success. The
						// 16-byte scanner info is then handed to the import module.
						twainSourceStream = GetSourceStreamFromFile(aSCSetting.AscFilePath, ref sourceImageHandle, ref sourceInfoHandle);
						SetScannerInfoToDriver(twainSourceStream.ScannerInfo);
					}
					else
					{
						// Driver support is assumed first and withdrawn only if enabling the
						// assist extension throws. SourceStreamFileProcess skips raw-data saving
						// when this ends up false.
						m_settings.ASCSetting.IsASCDriverSupport = true;
						try
						{
							Capability.SetCapability(Capabilities.ExtEnableAssist, (Int16)1, m_applicationId, m_sourceId, true);
						}
						catch
						{
							m_settings.ASCSetting.IsASCDriverSupport = false;
						}
					}
				}
				else
				{
					// Correction requested while the scan settings don't allow assisted scanning
					// is a hard error, not a silent fallback.
					TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.ASCCheckAssistantScanFromScanSettingsError, TwainErrorCode.Error);
					Logger.Default.Error(String.Format("ASC Scan is not support by driver settings.{0}", Utilities.GetExceptionMessage(twainException)));
					throw twainException;
				}
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainSourceStream;
		}

		/// <summary>
		/// drivercapablitiesにsourcestreamを設定する
		/// </summary>
		/// <param name="twainSourceStream"></param>
		internal void SetSourceStreamToDriver(TwainSourceStream twainSourceStream, TwainConstants.TwainRotation aSCFileRotation)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The stream object is boxed once so DoTriplet can marshal it into global memory for a
			// plain Set without reading it back.
			Object datObject = twainSourceStream;
			Boolean isSetSourceStreamSuccess = false;
			TwainErrorCode twainErrorCode = DoTriplet(DataGroup.Image, DataArgumentType.DatExtSourceStream, Message.Set, false, ref datObject);
			if (twainErrorCode == TwainErrorCode.Success)
			{
				// 自動回転を無効にする。
				Capability.SetCapability(Capabilities.Automaticrotate, false, m_applicationId, m_sourceId, false);

				Int32 iAscFileRotation = 0;

				// The enum is mapped to degrees. Rotation_90, Rotation_180 and Rotation_270 give
				// 90, 180 and 270; any other value, including Rotation_0, gives 0. The degrees are
				// written as a Fix32 Rotation capability.
				switch (aSCFileRotation)
				{
					case TwainConstants.TwainRotation.Rotation_90:
						iAscFileRotation = 90;
						break;
					case TwainConstants.TwainRotation.Rotation_180:
						iAscFileRotation = 180;
						break;
					case TwainConstants.TwainRotation.Rotation_270:
						iAscFileRotation = 270;
						break;
					default:
						iAscFileRotation = 0;
						break;
				}

				// DIP修正Rotate機能有効
				Capability.SetBasicCapability(Capabilities.Rotation, iAscFileRotation, TwainType.Fix32, m_applicationId, m_sourceId, false);

				isSetSourceStreamSuccess = true;
			}
			// Only a successful Set of the source stream counts as success. Any other DSM return
			// code ends in WriteSourceStreamToDriverError, and the rotation capabilities are then
			// left as they were.
			if (!isSetSourceStreamSuccess)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.WriteSourceStreamToDriverError, TwainErrorCode.Error);
				Logger.Default.Error(String.Format("Set SourceStream to Driver Error.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// データソースをスキャンできる状態にする。
		/// </summary>
		internal TwainErrorCode Enable()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			UserInterface userInterface = new UserInterface();
			// The driver UI appears only when ShowTwainUI is set. It is always non-modal, so image
			// transfers are expected to arrive as window messages through the hook's window.
			userInterface.ShowUI = (Int16)((m_settings.ShowTwainUI) ? 1 : 0);
			userInterface.ModalUI = 0;
			userInterface.ParentHand = messageHook.WindowHandle;
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsUserInterfaceExp(m_applicationId,
																							m_sourceId,
																							DataGroup.Control,
																							DataArgumentType.UserInterface,
																							Message.EnableDS,
																							userInterface);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// データソースのスキャンを無効にする。
		/// </summary>
		internal TwainErrorCode Disable()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			UserInterface userInterface = new UserInterface();
			// DisableDS is sent with a zeroed UserInterface; the source needs no UI options to
			// leave the enabled state.
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsUserInterfaceExp(m_applicationId,
																							m_sourceId,
																							DataGroup.Control,
																							DataArgumentType.UserInterface,
																							Message.DisableDS,
																							userInterface);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// ペンディングの転送を強制的に終了され、保留中の読み取り結果を全て破棄させる。
		/// </summary>
		/// <param name="pendingTransfer"></param>
		/// <returns></returns>
		internal TwainErrorCode ResetPendingTransfers(PendingXfers pendingTransfer)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// MSG_RESET on pending transfers discards every image still held by the source. The
			// pendingTransfer structure is handed to the native call as given.
			TwainErrorCode twainErrorCode = TwainNative.GetTwainNative().DsPendingTransferExp(m_applicationId,
																							   m_sourceId,
																							   DataGroup.Control,
																							   DataArgumentType.PendingXfers,
																							   Message.Reset,
																							   pendingTransfer);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// 画像修正機能が有効かどうか判定する
		/// </summary>
		/// <returns></returns>
		internal Boolean IsAssistedScanEnableFromDriver(Boolean isCurrentDo,
										  DriverProfileItem settedDriverProfileItem,
										  ScanSettingsInfo settedScanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The same profile-then-settings sequence as NegotiateCapabilities is applied, so the
			// driver's answer reflects the settings about to be used.
			if (!isCurrentDo)
			{
				if (settedDriverProfileItem != null)
				{
					SetSelectedDriverProfile(settedDriverProfileItem);
				}
			}

			if (settedScanSettingsInfo != null)
			{
				DoSetScanSettingsInfo(settedScanSettingsInfo, false);
			}

			// The answer comes from the driver's assist-check extension: only the value 1 counts
			// as enabled, and 0 or any other value yields false.
			UInt16 checkAssistScan
				= Capability.GetUInt16Capability(Capabilities.ExtCheckAssistScan, m_applicationId, m_sourceId, false, false);

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return checkAssistScan == 1;
		}

		/// <summary>
		/// データソースのスキャンページインデックスをリセットする
		/// </summary>
		internal void ResetPageIndex()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The page count and last file name are cleared, and numbering restarts from
			// StartIndex, the same value the constructor seeded.
			scanParam.ScannedPageCount = 0;
			scanParam.CurrentFileName = String.Empty;
			scanParam.CurrentIndex = m_settings.StartIndex;
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// ファイル名を設定する
		/// </summary>
		/// setupFileXfer
		internal TwainErrorCode SetFileXfer()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			SetupFileXfer setupFileXfer = new SetupFileXfer();
			setupFileXfer.Format = (Int16)m_settings.FileFormatType;
			// The folder and the file-name pattern are joined first and String.Format is applied
			// to the joined text, so braces in either part act as format items. For example,
			// folder "out", pattern "img{0:D4}.tif" and CurrentIndex 7 give "out\img0007.tif".
			String fileName = m_settings.FolderName + "\\" + m_settings.FileName;

			// ファイル名のフォーマット取得
			fileName = string.Format(fileName, scanParam.CurrentIndex);
			setupFileXfer.FileName = fileName;

			Object datObject = setupFileXfer;

			TwainErrorCode twainErrorCode = DoTriplet(DataGroup.Control,
													  DataArgumentType.SetupFileXfer,
													  Message.Set,
													  false,
													  ref datObject);
			// CurrentFileName changes only when the source accepts the name, so after a failed Set
			// it still holds the previous file, which GetImageInfo and SourceStreamFileProcess
			// then read. CurrentIndex is not advanced here.
			if (twainErrorCode == TwainErrorCode.Success)
			{
				scanParam.CurrentFileName = fileName;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// イメージファイルの保存
		/// </summary>
		internal void AfterScanSaveFile()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Order matters: the raw data is stored next to CurrentFileName first, then the
			// per-image information is read from the source, and only then is the handler called
			// with the current ScannedPageCount, which this method does not change.
			if (afterScanSaveFileEvent != null)
			{
				// ソースストリームの修正後処理
				SourceStreamFileProcess(m_settings, scanParam);

				// イメージ情報の取得
				TwainPageInfo imageInfo = GetImageInfo(m_settings, scanParam);

				// 保存処理を実行する
				afterScanSaveFileEvent(scanParam.ScannedPageCount, imageInfo);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// データソースのドライバプロファイル一覧を取得する。
		/// </summary>
		internal List<DriverProfileItem> GetDriverProfileList()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			List<DriverProfileItem> driverProfileItemList = new List<DriverProfileItem>();

			// ドライバプロファイルのインデックスを取得する
			TwainErrorCode twainErrorCode = TwainErrorCode.Success;
			// Two parallel capability reads: first the profile numbers, then their titles. A
			// failure on either aborts with FailedGetDriverProfileList, because
			// GetDriverProfileItemList reports errors through the ref code rather than by
			// throwing.
			List<Object> driverProfileIndexList = GetDriverProfileItemList(m_applicationId,
																		   m_sourceId,
																		   true,
																		   ref twainErrorCode);
			if (twainErrorCode != TwainErrorCode.Success)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedGetDriverProfileList, DetailErrorCode.GetCapError, twainErrorCode);
				Logger.Default.Error(String.Format("Failed to Get DriverProfile Index List.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// ドライバプロファイルのタイトルを取得する
			List<Object> driverProfileDescriptionList = GetDriverProfileItemList(m_applicationId,
																				 m_sourceId,
																				 false,
																				 ref twainErrorCode);
			// twainErrorCode is reused from the first read and overwritten by the second, so this
			// check sees only the titles request.
			if (twainErrorCode != TwainErrorCode.Success)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedGetDriverProfileList, DetailErrorCode.GetCapError, twainErrorCode);
				Logger.Default.Error(String.Format("Failed to Get DriverProfile Name List.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// データをクラスオブジェクトに管理する。
			for (int i = 0; i < driverProfileIndexList.Count; i++)
			{
				// Items are paired by position and the loop runs over the index list, so the title
				// list must have at least as many entries. Indexes come back boxed as UInt32 and
				// titles as strings.
				UInt32 profileIndex = (UInt32)driverProfileIndexList[i];
				String profileDescription = driverProfileDescriptionList[i].ToString();

				DriverProfileItem driverProfileItem = new DriverProfileItem(profileIndex, profileDescription);
				driverProfileItemList.Add(driverProfileItem);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return driverProfileItemList;
		}

		/// <summary>
		/// 現在選択しているドライバプロファイルを取得する。
		/// </summary>
		internal DriverProfileItem GetSelectedDriverProfile()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			DriverProfileItem driverProfileItem = new DriverProfileItem();

			// ドライバプロファイルのインデックスを取得する
			Capability capability = new Capability(Capabilities.ExtSettingFiles, TwainType.UInt32, m_applicationId, m_sourceId);
			// The current setting-file number is read as a plain value (one-value container)
			// rather than the enumeration used by GetDriverProfileList.
			BasicCapabilityResult basicCapabilityResult = capability.GetBasicValue(true, false);

			if (basicCapabilityResult.TwainErrorCode != TwainErrorCode.Success)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedGetSelectedDriverProfile, DetailErrorCode.GetCapError, basicCapabilityResult.TwainErrorCode);
				Logger.Default.Error(String.Format("Failed to Get DriverProfile Index.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// The number arrives as Int32 and is stored as UInt32 in the returned item.
			Int32 profileIndex = basicCapabilityResult.Int32Value;

			// ドライバプロファイルのタイトルを取得する。
			capability = new Capability(Capabilities.ExtSettingFileDescriptions, TwainType.Str128, m_applicationId, m_sourceId);
			// The title is read into a 128-entry string structure, whose raw bytes are decoded
			// with the system default code page.
			TwainString128 twainCapability = new TwainString128();
			BasicObjectCapabilityResult basicObjectCapabilityResult = capability.GetObjectValue(twainCapability, true, false);
			if (basicObjectCapabilityResult.TwainErrorCode != TwainErrorCode.Success)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedGetSelectedDriverProfile, DetailErrorCode.GetCapError, basicObjectCapabilityResult.TwainErrorCode);
				Logger.Default.Error(String.Format("Failed to Get DriverProfile Name.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			Byte[] byteStringValue = ((TwainString128)basicObjectCapabilityResult.ObjectValue).StringValue;
			String twainString = Encoding.Default.GetString(byteStringValue);
			// The title is the text between the first and second NUL characters. For bytes
			// "3\0Office\0..." the first Substring leaves "Office\0...", and the second cut gives
			// "Office". The buffer must contain at least two NUL characters for the second
			// Substring to have a valid length.
			Int32 iBackSlashCount = twainString.IndexOf('\0');
			twainString = twainString.Substring(iBackSlashCount + 1, twainString.Length - iBackSlashCount - 1);
			iBackSlashCount = twainString.IndexOf('\0');

			String profileDescripion = twainString.Substring(0, iBackSlashCount);

			driverProfileItem.DriverProfileIndex = (UInt32)profileIndex;
			driverProfileItem.DriverProfileDescription = profileDescripion;
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return driverProfileItem;
		}

		/// <summary>
		/// ドライバプロファイルを選択する。
		/// </summary>
		internal void SetSelectedDriverProfile(DriverProfileItem driverProfileItem)
		{
			// The profile index is narrowed to Int16 for the Set, so only indexes up to 32767 are
			// written as given.
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// 選択対象のドライバプロファイルを設定して下さい
			Capability.SetCapability(Capabilities.ExtSettingFiles, (Int16)driverProfileItem.DriverProfileIndex, m_applicationId, m_sourceId, false);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 現在ドライバに設定されている読取設定情報を取得する。
		/// </summary>
		internal ScanSettingsInfo GetScanSettingsInfo()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// Normal mode reads continuous scanning, divide mode, pixel types, paper supply and
			// paper size from whatever profile the driver currently has.
			ScanSettingsInfo twainScanSettingsInfo = GetScanSettingsInfo(null, TwainConstants.GetScanSettingsInfoMode.Normal);

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainScanSettingsInfo;
		}

		/// <summary>
		/// 指定されたドライバプロファイルに対応する読取設定情報を取得する。
		/// </summary>
		internal ScanSettingsInfo GetScanSettingsInfo(DriverProfileItem driverProfileItem)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// A non-null profile is selected in the driver first, so this read also changes the
			// driver's current profile as a side effect.
			ScanSettingsInfo twainScanSettingsInfo = GetScanSettingsInfo(driverProfileItem, TwainConstants.GetScanSettingsInfoMode.Normal);

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainScanSettingsInfo;
		}

		/// <summary>
		/// 読取設定情報をドライバに送信し、現在のドライバプロファイルへ反映させる
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		internal void SetScanSettingsInfo(ScanSettingsInfo scanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// Save mode writes every field, including continuous-scan off and paper size, and then
			// stores the result as a driver profile through SaveDriverProfile.
			DoSetScanSettingsInfo(scanSettingsInfo, true);

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 再処理モードの有効化
		/// </summary>
		/// <param name="isEnable"></param>
		internal void SetReprocessModeEnable(Boolean isEnable)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The reprocess-mode function lives in a separately loaded module whose handle
			// DataSourceManager keeps. Each of the three failure points, no module, no export or
			// no delegate, throws SetReprocessModeError.
			IntPtr diskImportModeDllHandle = DataSourceManager.diskImportModeHandle;

			if (diskImportModeDllHandle != IntPtr.Zero)
			{
				// The export is looked up by name on every call; the resulting delegate is not
				// cached.
				IntPtr targetAddress = Kernel32Native.GetProcAddress(diskImportModeDllHandle, "ReprocessMode_SetEnable");

				if (targetAddress != IntPtr.Zero)
				{
					DataSourceManager.ReprocessModeSetEnable reprocessModeSetEnable
						= (DataSourceManager.ReprocessModeSetEnable)Marshal.GetDelegateForFunctionPointer(targetAddress, typeof(DataSourceManager.ReprocessModeSetEnable));

					if (reprocessModeSetEnable != null)
					{
						reprocessModeSetEnable(isEnable);
					}
					else
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.SetReprocessModeError, TwainErrorCode.Error);
						Logger.Default.Error(String.Format("Failed to Get ReprocessMode_SetEnable.{0}", Utilities.GetExceptionMessage(twainException)));
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw twainException;
					}
				}
				else
				{
					TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.SetReprocessModeError, TwainErrorCode.Error);
					Logger.Default.Error(String.Format("ReprocessMode_SetEnable is Null.{0}", Utilities.GetExceptionMessage(twainException)));
					Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
					throw twainException;
				}
			}
			else
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.SetReprocessModeError, TwainErrorCode.Error);
				Logger.Default.Error(String.Format("DiskImportModeHandle is Null.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// dsの変数をこのクラスにコピーする
		/// </summary>
		/// <param name="ds"></param>
		internal void GetData(DataSource ds)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Only the application-side state is copied from ds: settings, scan parameters,
			// message hook and both handlers. The identities and TWAIN state of this instance stay
			// as they were.
			m_settings = ds.Settings;
			scanParam = ds.ScanParams;
			messageHook = ds.MessageHook;
			afterScanSaveFileEvent = ds.AfterScanSaveFileEvent;
			checkAiqcMarkEvent = ds.CheckAiqcMarkEvent;
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return;
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~DataSource()
		{
			// The finalizer runs Dispose(false), which sends no triplet, so an undisposed source
			// is not closed from the finalizer thread.
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			Dispose(false);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// TWAIN保留ドキュメント破棄する
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(Boolean disposing)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Only the explicit Dispose path closes the source; the finalizer path just logs.
			if (disposing)
			{
				Close();
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		///  ドライバプロファイルの情報を取得する。
		/// </summary>
		/// <param name="applicationId"></param>
		/// <param name="sourceId"></param>
		/// <param name="isGetIndex"></param>
		/// <param name="twainErrorCode"></param>
		/// <returns></returns>
		private List<Object> GetDriverProfileItemList(Identity applicationId,
													  Identity sourceId,
													  Boolean isGetIndex,
													  ref TwainErrorCode twainErrorCode)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The list stays empty when the capability read fails, and twainErrorCode then holds
			// the failure code. Callers must test that code rather than the list.
			List<Object> driverProfileItemList = new List<Object>();

			// 現在ドライバに設定されている読取設定情報を取得する
			Capabilities capId = isGetIndex ? Capabilities.ExtSettingFiles : Capabilities.ExtSettingFileDescriptions;
			// The capability is requested as UInt16 for both the index and the title reads, while
			// the items are decoded below by hand according to isGetIndex.
			Capability capability = new Capability(capId, TwainType.UInt16, applicationId, sourceId);

			TwainEnumeration driverProfileTwainEnumeration = null;
			if (isGetIndex)
			{
				driverProfileTwainEnumeration = new TwainEnumerationDriverProfileIndex();
			}
			else
			{
				driverProfileTwainEnumeration = new TwainEnumerationDriverProfileDesc();
			}

			TwainCapability getDriverProfileItemListTwainCapability = null;
			BasicHandleCapabilityResult basicHandleCapabilityResult = null;
			try
			{
				// A failed Get throws a TwainException inside this try. That exception is caught,
				// logged and swallowed below, so this method does not throw for a plain TWAIN
				// error code.
				basicHandleCapabilityResult = capability.GetHandleValue(false);
				twainErrorCode = basicHandleCapabilityResult.TwainErrorCode;

				if (twainErrorCode == TwainErrorCode.Success)
				{
					// ドライバプロファイルの情報一覧を取得し、設定する。
					getDriverProfileItemListTwainCapability = basicHandleCapabilityResult.HandleTwainCapability;

					// The returned handle holds a TW_ENUMERATION: ItemType (2 bytes), NumItems,
					// CurrentIndex and DefaultIndex (4 bytes each), then the items. The pointer is
					// advanced by each field's marshalled size, so the items start 14 bytes in.
					IntPtr handle = Kernel32Native.GlobalLock(getDriverProfileItemListTwainCapability.ReadBackValue(false));
					driverProfileTwainEnumeration.ItemType = (UInt16)Marshal.ReadInt16(handle);
					handle = IntPtr.Add(handle, System.Runtime.InteropServices.Marshal.SizeOf(driverProfileTwainEnumeration.ItemType));
					driverProfileTwainEnumeration.NumItems = (UInt32)Marshal.ReadInt32(handle);
					handle = IntPtr.Add(handle, System.Runtime.InteropServices.Marshal.SizeOf(driverProfileTwainEnumeration.NumItems));
					driverProfileTwainEnumeration.CurrentIndex = (UInt32)Marshal.ReadInt32(handle);
					handle = IntPtr.Add(handle, System.Runtime.InteropServices.Marshal.SizeOf(driverProfileTwainEnumeration.CurrentIndex));
					driverProfileTwainEnumeration.DefaultIndex = (UInt32)Marshal.ReadInt32(handle);
					handle = IntPtr.Add(handle, System.Runtime.InteropServices.Marshal.SizeOf(driverProfileTwainEnumeration.DefaultIndex));

					// ドライバプロファイルのインデックス取得
					if (isGetIndex)
					{
						TwainEnumerationDriverProfileIndex twainEnumerationDriverProfileIndex = (TwainEnumerationDriverProfileIndex)driverProfileTwainEnumeration;
						for (int i = 0; i < twainEnumerationDriverProfileIndex.NumItems; i++)
						{
							// Each index item is read as 4 bytes. With NumItems 3 the reads are at
							// offsets 14, 18 and 22, and the pointer is not advanced after the
							// last item.
							UInt32 getValue = (UInt32)Marshal.ReadInt32(handle);
							driverProfileItemList.Add(getValue);
							if (i < (twainEnumerationDriverProfileIndex.NumItems - 1))
							{
								handle = IntPtr.Add(handle, System.Runtime.InteropServices.Marshal.SizeOf(getValue));
							}
						}
					}
					// ドライバプロファイルのタイトル取得
					else
					{
						TwainEnumerationDriverProfileDesc twainEnumerationDriverProfileDesc = (TwainEnumerationDriverProfileDesc)driverProfileTwainEnumeration;
						// Each title occupies 130 bytes (65 * 2), and the whole block is copied at
						// once; for example 4 titles copy 520 bytes.
						Int32 itemSize = 65 * 2 * (Int32)twainEnumerationDriverProfileDesc.NumItems;
						twainEnumerationDriverProfileDesc.ItemList = new Byte[itemSize];

						Marshal.Copy(handle, twainEnumerationDriverProfileDesc.ItemList, 0, itemSize);

						for (int i = 0; i < twainEnumerationDriverProfileDesc.NumItems; i++)
						{
							// Each 130-byte slice is decoded with the default code page and cut at
							// its first NUL. A slice without any NUL is skipped, which shortens
							// the title list relative to the index list.
							String getValue = Encoding.Default.GetString(twainEnumerationDriverProfileDesc.ItemList, i * 130, 130);
							Int32 index = getValue.IndexOf('\0');

							if (index >= 0)
							{
								getValue = getValue.Substring(0, index);
								driverProfileItemList.Add(getValue);
							}
						}
					}
				}
				else
				{
					// This throw is caught by the TwainException handler just below, which logs it
					// and leaves the failure code in twainErrorCode for the caller.
					throw new TwainException(ErrorCode.FailedGetDriverProfileList, DetailErrorCode.Error, twainErrorCode);
				}
			}
			catch (TwainException twainException)
			{
				Logger.Default.Error(String.Format("Failed to GetDriverProfileItemList.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			}
			catch (Exception ex)
			{
				// Unexpected errors, such as a failed marshal read, are rethrown wrapped in
				// FailedGetDriverProfileList with the original message; they are not swallowed
				// like TWAIN errors.
				TwainException twainException = new TwainException(ErrorCode.FailedGetDriverProfileList, DetailErrorCode.Error, twainErrorCode, ex.Message);
				Logger.Default.Error(String.Format("Failed to GetDriverProfileItemList.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			finally
			{
				// The capability wrapper is disposed on every path, including the swallowed-error
				// path.
				if (getDriverProfileItemListTwainCapability != null)
				{
					getDriverProfileItemListTwainCapability.Dispose();
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return driverProfileItemList;
		}

		/// <summary>
		/// データソースの読取設定情報を取得する。
		/// </summary>
		/// <param name="driverProfileItem"></param>
		/// <param name="getScanSettingsInfoMode"></param>
		/// <returns></returns>
		private ScanSettingsInfo GetScanSettingsInfo(DriverProfileItem driverProfileItem, TwainConstants.GetScanSettingsInfoMode getScanSettingsInfoMode)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The result starts as a fresh ScanSettingsInfo and is filled in stages. Which stages
			// run depends on the mode: Normal runs all of them, OnlyGetStreamInfo reads pixel
			// types and paper supply, and OnlyGetResolution reads only pixel types.
			ScanSettingsInfo twainScanSettingsInfo = new ScanSettingsInfo();
			if (driverProfileItem != null)
			{
				// プロファイルを選択する。
				Capability.SetCapability(Capabilities.ExtSettingFiles, (Int16)driverProfileItem.DriverProfileIndex, m_applicationId, m_sourceId, false);
				twainScanSettingsInfo.DriverProfile = driverProfileItem;
			}

			// 継続読取の設定情報取得
			if (getScanSettingsInfoMode == TwainConstants.GetScanSettingsInfoMode.Normal)
			{
				// 継続読取有効かどうか
				Boolean isContinueReadEnable = Capability.GetBoolCapability(Capabilities.ExtContinueReadEnabled, m_applicationId, m_sourceId, true, false);

				// Continuous scanning maps to three states: disabled gives Off; enabled with mode
				// 0 gives On_Man; enabled with any other mode value, for example 1, gives On_Auto.
				if (isContinueReadEnable)
				{
					// 継続読取スキャンモードの取得
					UInt16 continueScanMode
						= Capability.GetUInt16Capability(Capabilities.ExtContinueReadMode, m_applicationId, m_sourceId, true, false);

					if (continueScanMode == 0)
					{
						twainScanSettingsInfo.DriverContinueScanMode = TwainConstants.ContinueScanMode.On_Man;
					}
					else
					{
						twainScanSettingsInfo.DriverContinueScanMode = TwainConstants.ContinueScanMode.On_Auto;
					}
				}
				else
				{
					twainScanSettingsInfo.DriverContinueScanMode = TwainConstants.ContinueScanMode.Off;
				}

				// Divide機能有効な設定
				Boolean isDivideModeEnable
					= Capability.GetBoolCapability(Capabilities.ExtSplitImage, m_applicationId, m_sourceId, true, false);
				twainScanSettingsInfo.IsDriverDivideMode = isDivideModeEnable;
			}

			// The camera-side decision is made once and reused for the duplex comparison, the
			// pixel-type reads and the paper-supply choice below.
			TwainConstants.CameraSide cameraSide = GetCameraSideInfo();

			// バーコードシート情報を特別認識する（他用途のサービスで使用しているため、挙動を変更しないように特別対応とする）
			Boolean isCodeSheetEnabled
				= Capability.GetBoolCapability(Capabilities.CodeSheetEnabled, m_applicationId, m_sourceId, true, false);

			// Code-sheet scanning bypasses the driver's pixel-type lists. It reports three fixed
			// entries, Bin, Gray8 and Color24, with resolutions read for type codes 0, 1 and 2 as
			// same-duplex front values.
			if (isCodeSheetEnabled)
			{
				PixelTypeInfo pixelTypeInfo = new PixelTypeInfo();
				pixelTypeInfo.PixelTypeKind = TwainConstants.PixelTypeKind.CodeSheet;	// バーコードシート
				pixelTypeInfo.PixelTypeValueList.Add(TwainConstants.PixelTypeKind.Bin);
				pixelTypeInfo.PixelTypeValueList.Add(TwainConstants.PixelTypeKind.Gray8);
				pixelTypeInfo.PixelTypeValueList.Add(TwainConstants.PixelTypeKind.Color24);
				pixelTypeInfo.PaperResolutionList.Add(GetResolution(false, 0, true, true));
				pixelTypeInfo.PaperResolutionList.Add(GetResolution(false, 1, true, true));
				pixelTypeInfo.PaperResolutionList.Add(GetResolution(false, 2, true, true));
				twainScanSettingsInfo.PixelTypeInfoList.Add(pixelTypeInfo);
			}
			else
			{
				// Settings are treated as shared by both sides unless the source is double-sided
				// and the driver's CameraSide is nonzero. For example, DoubleSide with CameraSide
				// 1 gives separate front and back entries.
				UInt16 driverCameraSide = Capability.GetUInt16Capability(Capabilities.CameraSide, m_applicationId, m_sourceId, true, false);

				// 両面で同じ設定値かどうか
				Boolean isSameDuplex = ((cameraSide != TwainConstants.CameraSide.DoubleSide) || (driverCameraSide == 0));

				// 表面の設定値と読取方式一覧
				PixelTypeInfo pixelTypeInfo = GetPixelTypeInfo(isSameDuplex, (cameraSide != TwainConstants.CameraSide.Back));
				twainScanSettingsInfo.PixelTypeInfoList.Add(pixelTypeInfo);

				// A second, back-side entry is added only for double-sided sources with separate
				// settings. SetPixTypes later relies on this count: one entry means same settings
				// on both sides, two mean front and back.
				if ((cameraSide == TwainConstants.CameraSide.DoubleSide) && (!isSameDuplex))
				{
					// 裏面の設定値と読取方式一覧
					PixelTypeInfo backPixelTypeInfo = GetPixelTypeInfo(false, false);
					twainScanSettingsInfo.PixelTypeInfoList.Add(backPixelTypeInfo);
				}
			}

			// Paper supply is needed both for full reads and for stream-count calculation, which
			// depends on the supply kind.
			if ((getScanSettingsInfoMode == TwainConstants.GetScanSettingsInfoMode.Normal) ||
				(getScanSettingsInfoMode == TwainConstants.GetScanSettingsInfoMode.OnlyGetStreamInfo))
			{
				// 給紙ソースを取得する。
				GetPaperSupply(twainScanSettingsInfo, cameraSide);
			}

			// Paper size is read last and only in Normal mode, because GetPaperSize depends on
			// PaperSupplyType set just above and may temporarily change the driver's paper size.
			if (getScanSettingsInfoMode == TwainConstants.GetScanSettingsInfoMode.Normal)
			{
				// 用紙サイズの設定値と用紙サイズ一覧
				GetPaperSize(twainScanSettingsInfo);
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainScanSettingsInfo;
		}

		/// <summary>
		/// 読取面情報を取得する。
		/// </summary>
		private TwainConstants.CameraSide GetCameraSideInfo()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// 両面機能有効な設定かどうか
			Boolean isDuplexEnable = Capability.GetBoolCapability(Capabilities.DuplexEnabled, m_applicationId, m_sourceId, true, false);

			// フロントバックを個別で読み取る拡張機能が存在するかどうか
			Boolean isExtraFrontBackEnable = Capability.GetBoolCapability(Capabilities.ExtDualSide, m_applicationId, m_sourceId, true, false);

			// Double-sided is reported only when duplex and the dual-side extension are both on;
			// duplex alone falls through to the single-side decision.
			if (isDuplexEnable)
			{
				if (isExtraFrontBackEnable)
				{
					return TwainConstants.CameraSide.DoubleSide;
				}
			}

			// Feed-side order value 2 means back and every other value front. For example, duplex
			// on, dual-side off and order 2 gives Back.
			UInt16 driverFeedSideOrder = Capability.GetUInt16Capability(Capabilities.ExtFeedSideOrder, m_applicationId, m_sourceId, true, false);

			// フロント
			Boolean isFrontCamera = ((driverFeedSideOrder != 2));
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			if (isFrontCamera)
			{
				return TwainConstants.CameraSide.Front;
			}
			else
			{
				return TwainConstants.CameraSide.Back;
			}
		}

		/// <summary>
		/// 読取方式値を取得する。
		/// </summary>
		private PixelTypeInfo GetPixelTypeInfo(Boolean isSameDuplex, Boolean isFront)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			PixelTypeInfo twainPixelTypeInfo = new PixelTypeInfo();
			// The camera side, carrier sheet and front/back combine values are saved here because
			// the reads below switch sides. They are written back at the end, so the caller's
			// driver state is unchanged afterwards.
			UInt16 tmpDriverCameraSide = 0;
			UInt16 tmpDriverCarrierSheet = 0;
			Boolean tmpDriverFrontBackCombine = false;

			// 現在の読取面
			tmpDriverCameraSide = Capability.GetUInt16Capability(Capabilities.CameraSide, m_applicationId, m_sourceId, true, false);

			// 現在の搬送ガイド
			tmpDriverCarrierSheet = Capability.GetUInt16Capability(Capabilities.ExtCarrierSheet, m_applicationId, m_sourceId, true, false);

			// 両面個別有効か
			tmpDriverFrontBackCombine = Capability.GetBoolCapability(Capabilities.ExtFrontBackCombineEnabled, m_applicationId, m_sourceId, true, false);

			// The side to query is selected explicitly: 1 for front and 2 for back.
			Capability.SetCapability(Capabilities.CameraSide, (isFront) ? (Int16)1 : (Int16)2, m_applicationId, m_sourceId, false);

			// 読取設定の読取方式欄の情報を取得する
			Boolean isColorDetectValue
				= Capability.GetBoolCapability(Capabilities.AutomaticColorEnabled, m_applicationId, m_sourceId, true, false);

			// With automatic color detection, the list holds the target type first and the
			// non-target type(s) after it, with one resolution per entry. SetPixTypes uses that
			// order when it writes the values back.
			if (isColorDetectValue)
			{
				// カラー検知
				twainPixelTypeInfo.PixelTypeKind = TwainConstants.PixelTypeKind.AutoColorDetect;

				// カラー領域判定の対象色を取得
				UInt16 colorDetectPixelType
					= Capability.GetUInt16Capability(Capabilities.AutomaticColorPixelType, m_applicationId, m_sourceId, true, false);
				// The raw driver code is stored as a PixelTypeKind and also passed as the
				// resolution type, so the resolution read switches to the camera for that same
				// code.
				twainPixelTypeInfo.PixelTypeValueList.Add((TwainConstants.PixelTypeKind)colorDetectPixelType);
				PaperResolution paperResolution = GetResolution(false, colorDetectPixelType, isSameDuplex, isFront);
				twainPixelTypeInfo.PaperResolutionList.Add(paperResolution);

				// カラー領域判定の非対象色を取得
				UInt16 colorDetectBitonalPixelType =
					Capability.GetUInt16Capability(Capabilities.ExtAutomaticColorBitonalPixelType, m_applicationId, m_sourceId, true, false);

				// Non-target codes 0 to 2 are stored as one entry. Anything larger yields the
				// Gray8 and Color24 pair, giving three entries in total, and SetPixTypes treats a
				// count of 3 as this case.
				if (colorDetectBitonalPixelType <= 2)
				{
					twainPixelTypeInfo.PixelTypeValueList.Add((TwainConstants.PixelTypeKind)colorDetectBitonalPixelType);
					paperResolution = GetResolution(false, colorDetectBitonalPixelType, isSameDuplex, isFront);
					twainPixelTypeInfo.PaperResolutionList.Add(paperResolution);
				}
				else
				{
					// 2値・グレー・カラー
					twainPixelTypeInfo.PixelTypeValueList.Add(TwainConstants.PixelTypeKind.Gray8);
					twainPixelTypeInfo.PixelTypeValueList.Add(TwainConstants.PixelTypeKind.Color24);
					paperResolution = GetResolution(false, (UInt16)TwainConstants.PixelTypeKind.Gray8, isSameDuplex, isFront);
					twainPixelTypeInfo.PaperResolutionList.Add(paperResolution);
					paperResolution = GetResolution(false,
													(UInt16)TwainConstants.PixelTypeKind.Color24,
													isSameDuplex, isFront);
					twainPixelTypeInfo.PaperResolutionList.Add(paperResolution);
				}
			}
			else
			{
				// カラー領域判定機能なし
				Boolean isColorDetectByLengthValue
					= Capability.GetBoolCapability(Capabilities.ExtAutomaticColorByLengthEnabled, m_applicationId, m_sourceId, true, false);

				List<TwainConstants.PixelTypeKind> pixelTypeKindList = null;
				List<UInt16> resolutionTypeList = null;
				// The lists are created inside the call; in this branch automatic color is known
				// to be off, so only the multi-image setting and the by-length flag decide between
				// a single type and an array.
				GePixelTypeResolutionValueList(ref pixelTypeKindList, ref resolutionTypeList, isColorDetectByLengthValue, isColorDetectValue);

				if (pixelTypeKindList != null)
				{
					// A single type reads the current resolution without switching cameras; two or
					// more types switch to each type's camera before reading.
					Boolean isSingle = (pixelTypeKindList.Count <= 1);
					for (int i = 0; i < pixelTypeKindList.Count; i++)
					{
						// Resolutions are added only while a matching resolution type exists;
						// GePixelTypeResolutionValueList grows both lists together, so the counts
						// normally match.
						if (i < resolutionTypeList.Count)
						{
							PaperResolution paperResolution = GetResolution(isSingle, resolutionTypeList[i], isSameDuplex, isFront);
							twainPixelTypeInfo.PaperResolutionList.Add(paperResolution);
						}
					}

					// Kind selection: one type gives that type; two types with by-length detection
					// give PaperLengthJudge; two or more otherwise give MultiImage. An empty list
					// leaves the default kind.
					if (pixelTypeKindList.Count == 1)
					{
						twainPixelTypeInfo.PixelTypeKind = pixelTypeKindList[0];
					}
					else if ((pixelTypeKindList.Count == 2) && (isColorDetectByLengthValue != false))
					{
						twainPixelTypeInfo.PixelTypeKind = TwainConstants.PixelTypeKind.PaperLengthJudge;
					}
					else if (pixelTypeKindList.Count >= 2)
					{
						twainPixelTypeInfo.PixelTypeKind = TwainConstants.PixelTypeKind.MultiImage;
					}
				}
				twainPixelTypeInfo.PixelTypeValueList = pixelTypeKindList;
			}

			// 現在の読取面
			Capability.SetCapability(Capabilities.CameraSide, (Int16)tmpDriverCameraSide, m_applicationId, m_sourceId, false);

			// TWAINドライバの「搬送ガイド情報」
			Capability.SetCapability(Capabilities.ExtCarrierSheet, (Int16)tmpDriverCarrierSheet, m_applicationId, m_sourceId, false);

			// Front/back combine is written back only if it was on, because the side switches
			// above may turn it off; if it was off, nothing is written.
			if (tmpDriverFrontBackCombine)
			{
				Capability.SetCapability(Capabilities.ExtFrontBackCombineEnabled, true, m_applicationId, m_sourceId, false);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainPixelTypeInfo;
		}

		/// <summary>
		/// 色画素数を取得する。
		/// </summary>
		/// <param name="pixelTypeValueList">対象の画素数リスト</param>
		/// <param name="resolutioTypeList">画素数の状態リスト値</param>
		/// <param name="isColorAutoDetectByLength">カラー判定(ByLength)の値</param>
		/// <param name="isColorAutoDetect">カラー領域判定の値</param>
		private void GePixelTypeResolutionValueList(ref List<TwainConstants.PixelTypeKind> pixelTypeValueList,
												ref List<UInt16> resolutioTypeList,
												Boolean isColorAutoDetectByLength,
												Boolean isColorAutoDetect)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// Both output lists are created when null and then only appended to, so a caller
			// passing existing lists gets new entries after its own.
			if (pixelTypeValueList == null)
			{
				pixelTypeValueList = new List<TwainConstants.PixelTypeKind>();
			}
			if (resolutioTypeList == null)
			{
				resolutioTypeList = new List<UInt16>();
			}

			// Multi-image counts only when the driver's setting is nonzero and automatic color
			// detection is off.
			Boolean isImageType = (Capability.GetUInt16Capability(Capabilities.ExtMultiImageSetting, m_applicationId, m_sourceId, true, false) != 0x0000);
			isImageType = (isImageType != false && isColorAutoDetect == false);

			// Without multi-image and by-length detection there is exactly one type, the current
			// IPixelType, used both as the kind and as the resolution type.
			if (!isImageType && !isColorAutoDetectByLength)
			{
				UInt16 iPixelType = Capability.GetUInt16Capability(Capabilities.IPixelType, m_applicationId, m_sourceId, true, false);
				pixelTypeValueList.Add((TwainConstants.PixelTypeKind)iPixelType);
				resolutioTypeList.Add(iPixelType);
			}
			else
			{
				// By-length detection reads its own pixel-type array; multi-image reads the camera
				// order array. DoTwainArray throws on failure, so on return the success branch is
				// the normal path.
				Capabilities capId = isColorAutoDetectByLength ? Capabilities.ExtAutomaticColorByLengthPixelTypes : Capabilities.CameraOrder;
				TwainArray result = new TwainArray();
				TwainErrorCode twainErrorCode = DoTwainArray(capId,
															 true,
															 ref result);

				if (twainErrorCode == TwainErrorCode.Success)
				{
					for (int i = 0; i < result.NumItems; i++)
					{
						// Each code is sorted into one of three groups by the case labels, giving
						// Bin, Gray8 or Color24. The raw code is kept as the resolution type so
						// each image's camera can be addressed.
						UInt16 colorType = result.ItemList[i];
						switch (colorType)
						{
							case 0x0000:
							case 0x8000:
							case 0x8100:
								pixelTypeValueList.Add(TwainConstants.PixelTypeKind.Bin);
								// With by-length detection the second entry's resolution type
								// becomes the Ext1 variant. For example, array [0x0000, 0x0002]
								// gives kinds [Bin, Color24] and resolution types [0x0000,
								// Color24_Ext1]; ConvertToDriverPixcelTypes produces the same
								// pairing when saving.
								if (isColorAutoDetectByLength && i == 1)
								{
									resolutioTypeList.Add((UInt16)TwainConstants.TwainPixelType.Bin_Ext1);
								}
								else
								{
									resolutioTypeList.Add(colorType);
								}
								break;
							case 0x0001:
							case 0x8001:
							case 0x8101:
								pixelTypeValueList.Add(TwainConstants.PixelTypeKind.Gray8);
								if (isColorAutoDetectByLength && i == 1)
								{
									resolutioTypeList.Add((UInt16)TwainConstants.TwainPixelType.Gray8_Ext1);
								}
								else
								{
									resolutioTypeList.Add(colorType);
								}
								break;
							case 0x0002:
							case 0x8002:
							case 0x8102:
								pixelTypeValueList.Add(TwainConstants.PixelTypeKind.Color24);
								if (isColorAutoDetectByLength && i == 1)
								{
									resolutioTypeList.Add((UInt16)TwainConstants.TwainPixelType.Color24_Ext1);
								}
								else
								{
									resolutioTypeList.Add(colorType);
								}
								break;
							// Unrecognized codes are skipped in both lists, so later entries shift
							// down and indexes no longer match positions in the driver array.
							default:
								continue;
						}
					}
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 解像度情報を取得する(取得値はドライバの値をそのまま返します)
		/// </summary>
		/// <param name="isSingle">1画素のみかどうか</param>
		/// <param name="resolutionType">解像度値が１画素しか対象としない場合は使用されない</param>
		/// <param name="isSameDuplex">両面スキャン同じ値かどうか</param>
		/// <param name="isFront">１画素対象で、表面かどうか</param>
		private int GetDriverResolution(Boolean isSingle, UInt16 resolutionType, Boolean isSameDuplex, Boolean isFront)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			int resolutionValue = 0;

			// Single-type settings read XResolution directly. Otherwise the camera for this type
			// is selected first; if that switch fails, the result stays 0, which CheckResolutions
			// later rejects.
			if (isSingle)
			{
				// 現在の解像度
				Capability getCapability = new Capability(Capabilities.XResolution, TwainType.Fix32, m_applicationId, m_sourceId);
				BasicCapabilityResult getBasicCapabilityResult = getCapability.GetBasicValue(true, false);
				resolutionValue = getBasicCapabilityResult.Int32Value;
			}
			else
			{
				// カメラを変更する
				String cameraString = Utilities.GetCameraString(resolutionType, isSameDuplex, isFront);

				if (ChangeCurrentCameraSide(cameraString) == TwainErrorCode.Success)
				{
					// 現在の解像度
					Capability getCapability = new Capability(Capabilities.XResolution, TwainType.Fix32, m_applicationId, m_sourceId);
					BasicCapabilityResult getBasicCapabilityResult = getCapability.GetBasicValue(true, false);
					resolutionValue = getBasicCapabilityResult.Int32Value;
				}
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return resolutionValue;

		}

		/// <summary>
		/// 解像度情報を取得する
		/// </summary>
		/// <param name="isSingle">1画素のみかどうか</param>
		/// <param name="resolutionType">解像度値が１画素しか対象としない場合は使用されない</param>
		/// <param name="isSameDuplex">両面スキャン同じ値かどうか</param>
		/// <param name="isFront">１画素対象で、表面かどうか</param>
		private PaperResolution GetResolution(Boolean isSingle, UInt16 resolutionType, Boolean isSameDuplex, Boolean isFront)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The driver value is kept as read; only the kind is classified.
			int resolutionValue = GetDriverResolution(isSingle, resolutionType, isSameDuplex, isFront);

			TwainConstants.PaperResolutionKind resolutionKind = TwainConstants.PaperResolutionKind.Resolution_Other;

			// Exact matches only: 150, 200, 240, 300, 400 and 600 get their own kind, and any
			// other value, for example 250, becomes Resolution_Other with 250 kept as the value.
			switch (resolutionValue)
			{
				case 150:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_150;
					break;
				case 200:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_200;
					break;
				case 240:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_240;
					break;
				case 300:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_300;
					break;
				case 400:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_400;
					break;
				case 600:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_600;
					break;
				default:
					resolutionKind = TwainConstants.PaperResolutionKind.Resolution_Other;
					break;
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return new PaperResolution(resolutionKind, resolutionValue);
		}

		/// <summary>
		/// 給紙方式情報を取得する。
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		/// <param name="cameraSide"></param>
		private void GetPaperSupply(ScanSettingsInfo scanSettingsInfo, TwainConstants.CameraSide cameraSide)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// キャリアシートを特別認識する（他用途のサービスで使用しているため、挙動を変更しないように特別対応とする）
			UInt16 capabilityCarrierSheetId = Capability.GetUInt16Capability(Capabilities.ExtCarrierSheet, m_applicationId, m_sourceId, true, false);

			// A nonzero carrier-sheet id takes precedence over every feeder setting. The
			// carrier-sheet type then picks the kind: 2 gives SingleClipping, 3 gives
			// DuplexClipping and any other value gives Spread.
			if (capabilityCarrierSheetId != 0)
			{
				UInt16 carrierSheetType
					= Capability.GetUInt16Capability(Capabilities.ExtCarrierSheetType, m_applicationId, m_sourceId, true, false);

				switch (carrierSheetType)
				{
					case 2:
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.CarrierSheet_SingleClipping;
						break;
					case 3:
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.CarrierSheet_DuplexClipping;
						break;
					default:
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.CarrierSheet_Spread;
						break;
				}
				// For carrier sheets the supply value is None, and the sheet id is kept as text
				// for GetPaperSize and SetCarrierSheet to parse.
				scanSettingsInfo.PaperSupplyValue = TwainConstants.PaperSupplyKind.None;
				scanSettingsInfo.CarrierSheetValue = capabilityCarrierSheetId.ToString();
			}
			else
			{
				// 自動判別が設定可能かどうか
				Boolean isAutoSenseMedium
					= Capability.GetBoolCapability(Capabilities.AutoMaticSenseMedium, m_applicationId, m_sourceId, true, false);

				// フィーダーがセットされているかどうか判定する。
				Boolean isFeedLoaded
					= Capability.GetBoolCapability(Capabilities.FeederEnabled, m_applicationId, m_sourceId, true, false);

				// With automatic media sensing, the supply type is Auto and the side only picks
				// the value: Back gives ADF_BackSide, DoubleSide gives Duplex, Front gives ADF.
				if (isAutoSenseMedium)
				{
					// 読取設定の給紙方式欄の情報を取得する
					scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.Auto;

					if (cameraSide == TwainConstants.CameraSide.Back)
					{
						scanSettingsInfo.PaperSupplyValue = TwainConstants.PaperSupplyKind.ADF_BackSide;
					}
					else if (cameraSide == TwainConstants.CameraSide.DoubleSide)
					{
						scanSettingsInfo.PaperSupplyValue = TwainConstants.PaperSupplyKind.Duplex;
					}
					else
					{
						scanSettingsInfo.PaperSupplyValue = TwainConstants.PaperSupplyKind.ADF;
					}
				}
				else
				{
					UInt16 virtualDuplex
						= Capability.GetUInt16Capability(Capabilities.ExtVirtualDuplex, m_applicationId, m_sourceId, true, false);

					// This read also writes: virtual duplex is switched to 1 when it isn't, and it
					// is not restored afterwards.
					if (virtualDuplex != 1)
					{
						// 仮想Duplexを有効にする
						Capability.SetCapability(Capabilities.ExtVirtualDuplex, (Int16)1, m_applicationId, m_sourceId, false);
					}

					UInt16 virtualDuplexSelected
						= Capability.GetUInt16Capability(Capabilities.ExtVirtualDuplexSelected, m_applicationId, m_sourceId, true, false);

					// Precedence: virtual duplex selected, then back side, then double side, then
					// a disabled feeder (FlatBed), otherwise ADF. The value is None in every case.
					if (virtualDuplexSelected == 1)
					{
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.VirtualDuplex;
					}
					else if (cameraSide == TwainConstants.CameraSide.Back)
					{
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.ADF_BackSide;
					}
					else if (cameraSide == TwainConstants.CameraSide.DoubleSide)
					{
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.Duplex;
					}
					else if (isFeedLoaded == false)
					{
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.FlatBed;
					}
					else
					{
						scanSettingsInfo.PaperSupplyType = TwainConstants.PaperSupplyKind.ADF;
					}
					scanSettingsInfo.PaperSupplyValue = TwainConstants.PaperSupplyKind.None;
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 用紙サイズ情報を取得する。
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		private void GetPaperSize(ScanSettingsInfo scanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Carrier-sheet sizes come from the sheet id alone; if CarrierSheetValue doesn't
			// parse, the id is 0.
			if ((scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_Spread) ||
				(scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_SingleClipping) ||
				(scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_DuplexClipping))
			{
				Int32 carrierSheetTypeValue = 0;
				Int32.TryParse(scanSettingsInfo.CarrierSheetValue, out carrierSheetTypeValue);
				scanSettingsInfo.PaperSize = Utilities.GetPaperSize(true, carrierSheetTypeValue, 0);
			}
			else
			{
				// A nonzero supported-size code maps through the utility together with the
				// orientation. Code 0 means a custom size, which IsMaxPaperSize classifies as Max
				// or Other.
				Int32 paperSizeValue = Capability.GetInt32Capability(Capabilities.Supportedsizes, m_applicationId, m_sourceId, true, false);
				UInt16 paperOrientationValue = Capability.GetUInt16Capability(Capabilities.Orientation, m_applicationId, m_sourceId, true, false);

				if (paperSizeValue != 0)
				{
					scanSettingsInfo.PaperSize = Utilities.GetPaperSize(false, paperSizeValue, paperOrientationValue);
				}
				else
				{
					if (IsMaxPaperSize(paperSizeValue))
					{
						scanSettingsInfo.PaperSize = TwainConstants.PaperSizeKind.Max;
					}
					else
					{
						scanSettingsInfo.PaperSize = TwainConstants.PaperSizeKind.Other;
					}
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// Custom(Max)サイズかどうか判定する。
		/// </summary>
		/// <param name="paperSize"></param>
		/// <returns></returns>
		private Boolean IsMaxPaperSize(Int32 paperSize)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The current custom width, length and long-page flag are captured before AutoResize
			// is selected, because selecting it changes them.
			TwainFix32 beforePaperWidth = new TwainFix32();
			Capability paperWidthCapability = new Capability(Capabilities.ExtPaperWidth, TwainType.Fix32, m_applicationId, m_sourceId);
			paperWidthCapability.GetObjectValue(beforePaperWidth, true, false);
			TwainFix32 beforePaperLength = new TwainFix32();
			Capability paperLengthCapability = new Capability(Capabilities.ExtPaperLength, TwainType.Fix32, m_applicationId, m_sourceId);
			paperLengthCapability.GetObjectValue(beforePaperLength, true, false);

			// The long-page flag is saved because selecting AutoResize can change it; it is
			// written back after the comparison values are read.
			Boolean tmpLongPageEnable = Capability.GetBoolCapability(Capabilities.ExtLongPage, m_applicationId, m_sourceId, true, false);

			// 用紙サイズ(Custom(Max))でTWAIN規格値を作成する
			Capability.SetCapability(Capabilities.Supportedsizes, (Int16)TwainConstants.TwainPaperSizeKind.AutoResize, m_applicationId, m_sourceId, false);

			// 対象のサイズを取得する。
			TwainFix32 afterPaperWidth = new TwainFix32();
			paperWidthCapability = new Capability(Capabilities.ExtPaperWidth, TwainType.Fix32, m_applicationId, m_sourceId);
			paperWidthCapability.GetObjectValue(afterPaperWidth, true, false);
			TwainFix32 afterPaperLength = new TwainFix32();
			paperLengthCapability = new Capability(Capabilities.ExtPaperLength, TwainType.Fix32, m_applicationId, m_sourceId);
			paperLengthCapability.GetObjectValue(afterPaperLength, true, false);

			// 用紙サイズを元に戻す
			Capability.SetCapability(Capabilities.Supportedsizes, (Int16)paperSize, m_applicationId, m_sourceId, false);

			// 長尺の状態を元に戻す
			Capability.SetBasicCapability(Capabilities.ExtLongPage, (tmpLongPageEnable) ? 1 : 0, TwainType.Bool, m_applicationId, m_sourceId, false);

			// The Fix32 values are converted to doubles so they can be compared with the tolerance
			// utility instead of bit for bit.
			Double beforePaperWidthValue = Utilities.FIX32ToDouble(beforePaperWidth);
			Double beforePaperLengthValue = Utilities.FIX32ToDouble(beforePaperLength);
			Double afterPaperWidthValue = Utilities.FIX32ToDouble(afterPaperWidth);
			Double afterPaperLengthValue = Utilities.FIX32ToDouble(afterPaperLength);

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The size counts as Max only when both width and length before the probe equal what
			// AutoResize reports, compared by IsDoubleValueEquals with 3. The supported size is
			// restored to the code passed in, which is 0 at the only call site.
			return Utilities.IsDoubleValueEquals(beforePaperWidthValue, afterPaperWidthValue, 3)
				&& Utilities.IsDoubleValueEquals(beforePaperLengthValue, afterPaperLengthValue, 3);
		}

		/// <summary>
		/// 読取設定情報に応じてTWAINの設定情報をドライバ設定する。
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		/// <param name="isSaveMode"></param>
		private void DoSetScanSettingsInfo(ScanSettingsInfo scanSettingsInfo, Boolean isSaveMode)
		{
			// isSaveMode separates saving a profile (true) from applying settings just before a
			// scan (false). Some fields are written in only one of the two modes. Paper supply is
			// skipped when the source product name contains the import-source name checked below,
			// so that source keeps its own supply.
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// 継続読取が有効かどうか判定する。
			Boolean isContinueReadEnabled
				= Capability.GetBoolCapability(Capabilities.ExtContinueReadEnabled, m_applicationId, m_sourceId, true, false);
			// Off is written only when saving. On_Man is written when saving or when the driver
			// currently has continuous scanning disabled. On_Auto leaves the driver's value
			// untouched.
			if (scanSettingsInfo.DriverContinueScanMode == TwainConstants.ContinueScanMode.Off)
			{
				if (isSaveMode)
				{
					Capability.SetCapability(Capabilities.ExtContinueReadEnabled, false, m_applicationId, m_sourceId, false);
				}
			}
			else if (scanSettingsInfo.DriverContinueScanMode == TwainConstants.ContinueScanMode.On_Man)
			{
				if (isSaveMode || (isContinueReadEnabled == false))
				{
					Capability.SetCapability(Capabilities.ExtContinueReadEnabled, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtContinueReadMode, (Int16)0, m_applicationId, m_sourceId, false);
				}
			}

			// ドライバに設定された読取設定情報をDivide Modeを設定に反映させる。
			if (!isSaveMode)
			{
				// Divide mode is applied only for a scan, never stored in a profile; GetStreamInfo
				// reads the same IsDriverDivideMode afterwards.
				Capability.SetCapability(Capabilities.ExtSplitImage, scanSettingsInfo.IsDriverDivideMode, m_applicationId, m_sourceId, false);
			}

			// ImportRestriction ディスクイメージインポータでは給紙方式は変更しない ここから
			if (m_sourceId.ProductName.IndexOf("AlnoRix IP Import") < 0)
			{
				// 給紙方式が設定されているかどうか
				SetPaperSupply(scanSettingsInfo);
			}
			// ImportRestriction ここまで

			// 読取方式が設定されているかどうか。
			SetPixTypes(scanSettingsInfo, isSaveMode);

			// 搬送ガイドの設定情報を設定する。
			SetCarrierSheet(scanSettingsInfo, isSaveMode);

			// 用紙サイズの設定情報を設定する。
			if (isSaveMode)
			{
				// 用紙サイズの設定情報を設定する。
				SetPaperSize(scanSettingsInfo.PaperSize);
			}

			// Paper size and profile saving come last and only in save mode, so the saved profile
			// includes every write made above.
			if (isSaveMode)
			{
				// ドライバプロファイルを保存する。
				SaveDriverProfile(scanSettingsInfo);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 給紙方式の設定をする。
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		private void SetPaperSupply(ScanSettingsInfo scanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Supply kinds not listed in the switch, such as the carrier-sheet kinds, write
			// nothing here; SetCarrierSheet handles those.
			TwainConstants.PaperSupplyKind paperSupply = scanSettingsInfo.PaperSupplyType;
			switch (paperSupply)
			{
				// フィーダーから読み込みする場合
				case TwainConstants.PaperSupplyKind.ADF:
				case TwainConstants.PaperSupplyKind.ADF_BackSide:
				case TwainConstants.PaperSupplyKind.Duplex:
					// Every explicit feeder kind turns automatic media sensing off before the
					// feeder details are written.
					Capability.SetCapability(Capabilities.AutoMaticSenseMedium, false, m_applicationId, m_sourceId, false);
					SetADFPaperSupply(scanSettingsInfo.PaperSupplyType);
					break;
				// フラットベットから読み込みする場合
				case TwainConstants.PaperSupplyKind.FlatBed:
					// Flatbed disables virtual duplex and the feeder.
					Capability.SetCapability(Capabilities.AutoMaticSenseMedium, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtVirtualDuplexSelected, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.FeederEnabled, false, m_applicationId, m_sourceId, false);
					break;
				// 両面Mode
				case TwainConstants.PaperSupplyKind.VirtualDuplex:
					// Virtual duplex only needs the selection flag; feeder and duplex capabilities
					// are left as they are.
					Capability.SetCapability(Capabilities.AutoMaticSenseMedium, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtVirtualDuplexSelected, (Int16)1, m_applicationId, m_sourceId, false);
					break;
				// 自動判別の場合
				case TwainConstants.PaperSupplyKind.Auto:
					// Auto turns media sensing on, and the supply value, if it is an ADF kind,
					// still configures the feeder details; None writes nothing more.
					Capability.SetCapability(Capabilities.AutoMaticSenseMedium, true, m_applicationId, m_sourceId, false);

					// 排紙方向用
					switch (scanSettingsInfo.PaperSupplyValue)
					{
						case TwainConstants.PaperSupplyKind.ADF:
						case TwainConstants.PaperSupplyKind.ADF_BackSide:
						case TwainConstants.PaperSupplyKind.Duplex:
							SetADFPaperSupply(scanSettingsInfo.PaperSupplyValue);
							break;
					}
					break;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// フィーダから読み込みするモードの場合に、詳細指定値を設定する
		/// </summary>
		/// <param name="paperSupplyKind"></param>
		private void SetADFPaperSupply(TwainConstants.PaperSupplyKind paperSupplyKind)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Each feeder kind first clears virtual duplex and enables the feeder. Dual-side and
			// duplex follow the kind: both off for one side, both on for duplex. ExtSetCameraSide
			// is 0 except for the back side, where it is 2.
			switch (paperSupplyKind)
			{
				// 表
				case TwainConstants.PaperSupplyKind.ADF:
					Capability.SetCapability(Capabilities.ExtVirtualDuplexSelected, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.FeederEnabled, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtDualSide, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.DuplexEnabled, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtFeedSideOrder, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtSetCameraSide, (Int16)0, m_applicationId, m_sourceId, false);
					break;
				// 裏
				case TwainConstants.PaperSupplyKind.ADF_BackSide:
					Capability.SetCapability(Capabilities.ExtVirtualDuplexSelected, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.FeederEnabled, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtDualSide, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.DuplexEnabled, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtSetCameraSide, (Int16)2, m_applicationId, m_sourceId, false);
					break;
				// 両面
				case TwainConstants.PaperSupplyKind.Duplex:
					Capability.SetCapability(Capabilities.ExtVirtualDuplexSelected, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.FeederEnabled, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtDualSide, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.DuplexEnabled, true, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtFeedSideOrder, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtSetCameraSide, (Int16)0, m_applicationId, m_sourceId, false);
					break;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// TWAIN読取方式(画素数など)を設定する。
		/// </summary>
		/// <param name="isSaveMode"></param>
		/// <param name="scanSettingsInfo"></param>
		private void SetPixTypes(ScanSettingsInfo scanSettingsInfo, Boolean isSaveMode)
		{
			// The front/back combine flag is read before any side switching so it can be
			// re-enabled at the end.
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// 両面個別が設定されているかどうか
			Boolean isFrontBackCombine
				= Capability.GetBoolCapability(Capabilities.ExtFrontBackCombineEnabled, m_applicationId, m_sourceId, true, false);

			// 両面読取が有効かどうか判定して、有効にする。
			if (scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.Duplex
				|| scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_Spread
				|| scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_DuplexClipping
				|| scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.ADF_BackSide)
			{
				// For supplies that can involve the back side, CameraSide is set from the number
				// of entries: one entry gives 0 (same for both sides), two give 1 (front first).
				if (scanSettingsInfo.PixelTypeInfoList.Count == 1)
				{
					Capability.SetCapability(Capabilities.CameraSide, (Int16)0, m_applicationId, m_sourceId, false);
				}
				else
				{
					Capability.SetCapability(Capabilities.CameraSide, (Int16)1, m_applicationId, m_sourceId, false);
				}
			}

			// Index 0 must exist: a ScanSettingsInfo with an empty PixelTypeInfoList fails here.
			if (scanSettingsInfo.PixelTypeInfoList[0].PixelTypeKind == TwainConstants.PixelTypeKind.CodeSheet)
			{
				// ImportRestriction バーコードシートが選択されている場合はCodeSheetEnabledを設定する ここから
				Capability.SetCapability(Capabilities.CodeSheetEnabled, true, m_applicationId, m_sourceId, false);
				// ImportRestriction ここまで
			}
			else
			{
				// 表の読取方式解像度を設定する。
				Boolean isSameDuplex = (scanSettingsInfo.PixelTypeInfoList.Count == 1);
				// A single entry means the same settings on both sides. The first entry is treated
				// as the back side only when the supply is ADF_BackSide.
				Boolean isFront = (scanSettingsInfo.PaperSupplyType != TwainConstants.PaperSupplyKind.ADF_BackSide);
				SetPixTypes(scanSettingsInfo.PixelTypeInfoList[0], isSameDuplex, isFront, isSaveMode);

				// 裏の読取方式解像度を行う。
				if (scanSettingsInfo.PixelTypeInfoList.Count > 1)
				{
					// 裏面を読取面にする。
					Capability.SetCapability(Capabilities.CameraSide, (Int16)2, m_applicationId, m_sourceId, false);
					// The second entry is applied after switching CameraSide to 2, and it always
					// counts as back-side and not shared.
					SetPixTypes(scanSettingsInfo.PixelTypeInfoList[1], false, false, isSaveMode);
				}
			}

			if (isFrontBackCombine)
			{
				Capability.SetCapability(Capabilities.ExtFrontBackCombineEnabled, true, m_applicationId, m_sourceId, false);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 読取方式(画素数など)を設定する。
		/// </summary>
		/// <param name="pixelTypeInfo"></param>
		/// <param name="isSameDuplex"></param>
		/// <param name="isFront"></param>
		/// <param name="isSaveMode"></param>
		private void SetPixTypes(PixelTypeInfo pixelTypeInfo, Boolean isSameDuplex, Boolean isFront, Boolean isSaveMode)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Kinds not listed here, such as CodeSheet, write nothing in this overload.
			switch (pixelTypeInfo.PixelTypeKind)
			{
				// 2値・白黒・カラーのみの設定
				case TwainConstants.PixelTypeKind.Bin:
				case TwainConstants.PixelTypeKind.Gray8:
				case TwainConstants.PixelTypeKind.Color24:
					// 自動カラー領域判定を無効にする。
					Capability.SetCapability(Capabilities.AutomaticColorEnabled, false, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.ExtAutomaticColorByLengthEnabled, false, m_applicationId, m_sourceId, false);

					// 白黒画像転送時の画素数を指定する
					Capability.SetCapability(Capabilities.IPixelType, (Int16)pixelTypeInfo.PixelTypeKind, m_applicationId, m_sourceId, false);

					// In save mode the single resolution is stored with the kind's value cast to
					// the driver's pixel-type code.
					if (isSaveMode)
					{
						// i-cube MF・i-CubeSC用の解像度設定を行う
						List<TwainConstants.TwainPixelType> pixelTypeList = new List<TwainConstants.TwainPixelType>();
						pixelTypeList.Add((TwainConstants.TwainPixelType)pixelTypeInfo.PixelTypeKind);
						SetICubeResolutions(pixelTypeList, pixelTypeInfo.PaperResolutionList, isSameDuplex, isFront);
					}
					break;
				// カラー検知
				case TwainConstants.PixelTypeKind.AutoColorDetect:
					// 自動カラー領域判定を行います。を設定する
					Capability.SetCapability(Capabilities.ExtAutomaticColorByLengthEnabled, false, m_applicationId, m_sourceId, false);

					Capability.SetCapability(Capabilities.AutomaticColorEnabled, true, m_applicationId, m_sourceId, false);
					// Two values set the target and non-target types directly. Three values mean
					// the Gray8/Color24 pair from GetPixelTypeInfo, so only the target is written
					// and the non-target gets the fixed code 0x8000 as a placeholder. Other counts
					// only switch detection on.
					if (pixelTypeInfo.PixelTypeValueList.Count == 2)
					{
						Capability.SetCapability(Capabilities.AutomaticColorPixelType, (Int16)pixelTypeInfo.PixelTypeValueList[0], m_applicationId, m_sourceId, false);
						Capability.SetCapability(Capabilities.ExtAutomaticColorBitonalPixelType, (Int16)pixelTypeInfo.PixelTypeValueList[1], m_applicationId, m_sourceId, false);
					}
					else if (pixelTypeInfo.PixelTypeValueList.Count == 3)
					{
						Capability.SetCapability(Capabilities.AutomaticColorPixelType, (Int16)pixelTypeInfo.PixelTypeValueList[0], m_applicationId, m_sourceId, false);
						// カラー検知が強制のため2値はダミー値を設定する。
						Capability.SetBasicCapability(Capabilities.ExtAutomaticColorBitonalPixelType, 0x8000, TwainType.UInt16, m_applicationId, m_sourceId, false);
					}

					// Every value in the list gets its resolution, in list order, matching the
					// order GetPixelTypeInfo read them in.
					if (isSaveMode)
					{
						// i-cube MF・i-CubeSC用の解像度設定を行う
						List<TwainConstants.TwainPixelType> pixelTypeList = new List<TwainConstants.TwainPixelType>();

						foreach (TwainConstants.PixelTypeKind pixelTypeValue in pixelTypeInfo.PixelTypeValueList)
						{
							pixelTypeList.Add((TwainConstants.TwainPixelType)pixelTypeValue);
						}
						SetICubeResolutions(pixelTypeList, pixelTypeInfo.PaperResolutionList, isSameDuplex, isFront);
					}

					break;
				// カラー領域判定
				// ページ長判別
				// Deskewで設定したページ長判別：メモ用紙(Bin150:0x8000)紙幅210mm*白紙領域228mm
				// Deskewで設定したページ長判別：マルチフィード用(Bin150:0x8000)紙幅210mm*マルチフィード長50mm
				// ページ長判別(基本Deskewで設定された値を使用。任意の解像度に対応)
				case TwainConstants.PixelTypeKind.MultiImage:
				case TwainConstants.PixelTypeKind.PaperLengthJudge:

					// Both kinds switch off automatic color first; by-length detection is on only
					// for PaperLengthJudge.
					Capability.SetCapability(Capabilities.AutomaticColorEnabled, false, m_applicationId, m_sourceId, false);
					// カラー領域判定を行います。を有効にする場合
					Boolean isColorDetectByLength = (pixelTypeInfo.PixelTypeKind == TwainConstants.PixelTypeKind.PaperLengthJudge);
					Capability.SetCapability(Capabilities.ExtAutomaticColorByLengthEnabled, isColorDetectByLength, m_applicationId, m_sourceId, false);

					// PixelTypeKindのリストだけをDriverのTwainPixelTypeコードリストに作成する
					List<TwainConstants.TwainPixelType> driverTwainPixelTypeList
						= ConvertToDriverPixcelTypes(pixelTypeInfo.PixelTypeValueList, (isColorDetectByLength == false), false);

					// Multi-image needs each camera switched on. For every type, its camera is
					// selected, CameraEnabled is set to 1, and DuplexEnabled is written back with
					// the value just read.
					if (isColorDetectByLength == false)
					{
						foreach (TwainConstants.TwainPixelType twainPixelType in driverTwainPixelTypeList)
						{
							// カメラ（表面/裏面）を決定し
							String cameraString = Utilities.GetCameraString((UInt16)twainPixelType, isSameDuplex, isFront);

							if (ChangeCurrentCameraSide(cameraString) == TwainErrorCode.Success)
							{
								// 両面で、裏なのかどうか
								Boolean isDuplex = Capability.GetBoolCapability(Capabilities.DuplexEnabled, m_applicationId, m_sourceId, true, false);

								// カメラを有効にする。
								Capability.SetCapability(Capabilities.CameraEnabled, (Int16)1, m_applicationId, m_sourceId, false);
								Capability.SetCapability(Capabilities.DuplexEnabled, isDuplex, m_applicationId, m_sourceId, false);
							}
						}
					}

					// The types are written as a UInt16 TW_ARRAY to the by-length pixel-type list
					// or the camera order, the same capabilities GePixelTypeResolutionValueList
					// reads.
					Capabilities capId = isColorDetectByLength ? Capabilities.ExtAutomaticColorByLengthPixelTypes : Capabilities.CameraOrder;
					TwainArray twainArray = new TwainArray();
					twainArray.ItemType = (UInt16)TwainType.UInt16;
					twainArray.NumItems = (UInt32)driverTwainPixelTypeList.Count;
					twainArray.ItemList = new UInt16[driverTwainPixelTypeList.Count];
					int i = 0;
					for (i = 0; i < driverTwainPixelTypeList.Count; i++)
					{
						twainArray.ItemList[i] = (UInt16)driverTwainPixelTypeList[i];
					}

					// DoTwainArray throws on failure, so a rejected list aborts before any
					// resolutions are saved.
					DoTwainArray(capId, false, ref twainArray);

					if (isSaveMode)
					{
						// PaperLengthJudgeの場合は2値・グレー・カラーを拡張画素数に変換し、
						// i-cube MF・i-CubeSC用の解像度設定を行う
						List<TwainConstants.TwainPixelType> pixelTypeList = null;
						// For PaperLengthJudge the resolution list uses Ext1 for the second image.
						// For example, [Gray8, Color24] becomes [Gray8, Color24_Ext1], the same
						// codes the reading side produced.
						if (isColorDetectByLength)
						{
							pixelTypeList = ConvertToDriverPixcelTypes(pixelTypeInfo.PixelTypeValueList, true, true);
						}
						else
						{
							pixelTypeList = driverTwainPixelTypeList;
						}
						SetICubeResolutions(pixelTypeList, pixelTypeInfo.PaperResolutionList, isSameDuplex, isFront);
					}
					break;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// PixelTypeKindから拡張画素数へ変換する
		/// </summary>
		/// <param name="pixelTypeValueList"></param>
		/// <param name="isConvert"></param>
		/// <param name="isPaperLengthJudgeConvert"></param>
		/// <returns></returns>
		private List<TwainConstants.TwainPixelType> ConvertToDriverPixcelTypes(List<TwainConstants.PixelTypeKind> pixelTypeValueList,
			Boolean isConvert, Boolean isPaperLengthJudgeConvert)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Each counter records how many entries of its kind have already been seen, so
			// repeated kinds can be told apart.
			int bin = 0;
			int gray = 0;
			int color = 0;

			List<TwainConstants.TwainPixelType> driverTwainPixelTypeList = new List<TwainConstants.TwainPixelType>();

			for (int i = 0; i < pixelTypeValueList.Count; i++)
			{
				TwainConstants.PixelTypeKind pixelTypeValue = pixelTypeValueList[i];
				TwainConstants.TwainPixelType twainPixelType = (TwainConstants.TwainPixelType)pixelTypeValue;
				driverTwainPixelTypeList.Add(twainPixelType);
				// Without conversion, each kind is cast directly to the driver code. With
				// conversion, the second occurrence of a kind becomes Ext1 and the third Ext2; a
				// fourth stays the base code.
				if (isConvert)
				{
					switch (pixelTypeValue)
					{
						case TwainConstants.PixelTypeKind.Bin:
							// When isPaperLengthJudgeConvert is set, the entry at index 1 is
							// always Ext1. For example, [Gray8, Bin] gives [Gray8, Bin_Ext1] even
							// though Bin appears only once. With [Bin, Bin, Color24] and plain
							// conversion the result is [Bin, Bin_Ext1, Color24].
							if (bin == 1 || (isPaperLengthJudgeConvert && i == 1))
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Bin_Ext1;
							}
							else if (bin == 2)
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Bin_Ext2;
							}
							bin++;
							break;
						case TwainConstants.PixelTypeKind.Gray8:
							if (gray == 1 || (isPaperLengthJudgeConvert && i == 1))
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Gray8_Ext1;
							}
							else if (gray == 2)
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Gray8_Ext2;
							}
							gray++;
							break;
						case TwainConstants.PixelTypeKind.Color24:
							if (color == 1 || (isPaperLengthJudgeConvert && i == 1))
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Color24_Ext1;
							}
							else if (color == 2)
							{
								driverTwainPixelTypeList[i] = TwainConstants.TwainPixelType.Color24_Ext2;
							}
							color++;
							break;
					}
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return driverTwainPixelTypeList;
		}

		/// <summary>
		/// 搬送ガイドの設定を行う
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		/// <param name="isSaveMode"></param>
		private void SetCarrierSheet(ScanSettingsInfo scanSettingsInfo, Boolean isSaveMode)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Carrier-sheet types are 1 for Spread, 2 for SingleClipping and 3 for DuplexClipping;
			// GetPaperSupply reads 2 and 3 back the same way and maps anything else to Spread.
			Int16 carrierSheetType = 0;
			if (scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_Spread)
			{
				carrierSheetType = 1;
			}
			else if (scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_SingleClipping)
			{
				carrierSheetType = 2;
			}
			else if (scanSettingsInfo.PaperSupplyType == TwainConstants.PaperSupplyKind.CarrierSheet_DuplexClipping)
			{
				carrierSheetType = 3;
			}

			if (carrierSheetType != 0)
			{
				// CarrierSheetTypeを設定する。
				Capability.SetCapability(Capabilities.ExtCarrierSheetType, (Int16)carrierSheetType, m_applicationId, m_sourceId, false);

				// The carrier-sheet id is written only when applying for a scan, not when saving.
				// An unparsable CarrierSheetValue writes 0.
				if (!isSaveMode)
				{
					// CarrierSheetの設定値を設定する。
					Int32 cardsLength = 0;
					Int32.TryParse(scanSettingsInfo.CarrierSheetValue, out cardsLength);
					Capability.SetBasicCapability(Capabilities.ExtCarrierSheet, cardsLength, TwainType.UInt16, m_applicationId, m_sourceId, false);
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// カメラ位置を変更する
		/// </summary>
		/// <param name="cameraString"></param>
		/// <returns></returns>
		private TwainErrorCode ChangeCurrentCameraSide(String cameraString)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Null or empty strings return Error without any triplet, which callers such as
			// GetDriverResolution treat as a failed switch.
			TwainErrorCode twainErrorCode = TwainErrorCode.Error;
			if (!String.IsNullOrEmpty(cameraString))
			{
				TwainFileSystem twainFileSystem = new TwainFileSystem();

				// The name goes into a 256-byte zero-filled buffer as ASCII. Names up to 255
				// characters keep a trailing zero byte, and names longer than 256 bytes make
				// CopyTo throw.
				Byte[] twainStringType255 = new Byte[256];

				Byte[] cameraEncordByteString = Encoding.ASCII.GetBytes(cameraString);
				cameraEncordByteString.CopyTo(twainStringType255, 0);

				twainFileSystem.InputName = twainStringType255;
				Object twainFileObject = twainFileSystem;
				// TWAIN selects a camera by changing the file-system directory, so the camera
				// string is used as the directory name.
				twainErrorCode = DoTriplet(DataGroup.Control,
											DataArgumentType.FileSystem,
											Message.ChangeDirectory,
											false,
											ref twainFileObject);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// i-cube MF・i-CubeSC用の解像度を設定する
		/// </summary>
		/// <param name="pixelTypeList"></param>
		/// <param name="resolutionList"></param>
		/// <param name="isSameDuplex"></param>
		/// <param name="isFront"></param>
		private void SetICubeResolutions(List<TwainConstants.TwainPixelType> pixelTypeList,
										List<PaperResolution> resolutionList,
										 Boolean isSameDuplex,
										 Boolean isFront)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// One type means no camera switching in the overload below.
			Boolean isSingle = (pixelTypeList.Count == 1);
			for (int i = 0; i < pixelTypeList.Count; i++)
			{
				// resolutionList is indexed in step with pixelTypeList, so it must be at least as
				// long.
				TwainConstants.PaperResolutionKind paperResolution = resolutionList[i].ResolutionKind;
				UInt16 capResulution = Utilities.ConvertToDriverResolution(paperResolution);
				// When a kind converts to 0, no resolution is written for that type and the driver
				// keeps its current value.
				if (capResulution > 0)
				{
					// i-cube MF・i-CubeSC用の解像度を設定する
					SetICubeResolutions(isSingle, pixelTypeList[i], capResulution, isSameDuplex, isFront);
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// i-cube MF・i-CubeSC用の解像度を設定する
		/// </summary>
		/// <param name="isSingle">1画素のみの場合はカメラを変更せずにそのまま設定する。</param>
		/// <param name="twainPixelType"></param>
		/// <param name="resolution"></param>
		/// <param name="isSameDuplex"></param>
		/// <param name="isFront"></param>
		private void SetICubeResolutions(Boolean isSingle, TwainConstants.TwainPixelType twainPixelType,
								UInt16 resolution, Boolean isSameDuplex, Boolean isFront)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// The camera-switch result is not checked here, so with a failed switch the resolution
			// goes to whichever camera is current.
			if (!isSingle)
			{
				String cameraString = Utilities.GetCameraString((UInt16)twainPixelType, isSameDuplex, isFront);

				// カメラを変更する
				ChangeCurrentCameraSide(cameraString);
			}

			// The resolution is written as a Fix32 built by ToFix32, not by converting a double,
			// so that the driver receives the exact TWAIN value.
			Capability capability = new Capability(Capabilities.XResolution, TwainType.Fix32, m_applicationId, m_sourceId);
			// 解像度150dpiの場合は、ドライバの値は「150.000000000000…」となる為、Twainの値に変換して指定する。
			TwainFix32 twainFix32 = Utilities.ToFix32(resolution);
			capability.SetObjectValue(twainFix32, false);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 用紙サイズを設定する
		/// </summary>
		/// <param name="paperSizeKind"></param>
		private void SetPaperSize(TwainConstants.PaperSizeKind paperSizeKind)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// Max is stored as a custom size: AutoResize is selected to get its dimensions, then
			// orientation and supported size are set to 0, and the captured width and length are
			// written back as the custom size.
			if (paperSizeKind == TwainConstants.PaperSizeKind.Max)
			{
				// 長尺が有効かどうか判定する。
				Boolean isLongPageEnable = Capability.GetBoolCapability(Capabilities.ExtLongPage, m_applicationId, m_sourceId, true, false);

				// 用紙サイズ(Custom(Max))を設定する。
				Capability.SetCapability(Capabilities.Supportedsizes, (Int16)TwainConstants.TwainPaperSizeKind.AutoResize, m_applicationId, m_sourceId, false);

				// 用紙幅・用紙長を取得する。
				TwainFix32 beforePaperWidth = new TwainFix32();
				Capability paperWidthCapability = new Capability(Capabilities.ExtPaperWidth, TwainType.Fix32, m_applicationId, m_sourceId);
				paperWidthCapability.GetObjectValue(beforePaperWidth, true, false);
				TwainFix32 beforePaperLength = new TwainFix32();
				Capability paperLengthCapability = new Capability(Capabilities.ExtPaperLength, TwainType.Fix32, m_applicationId, m_sourceId);
				paperLengthCapability.GetObjectValue(beforePaperLength, true, false);

				// Setting the supported size to 0 selects the custom size and may reset the width
				// and length, so the saved values are written again only after this step.
				Capability.SetCapability(Capabilities.Orientation, (Int16)0, m_applicationId, m_sourceId, false);
				Capability.SetCapability(Capabilities.Supportedsizes, (Int16)0, m_applicationId, m_sourceId, false);

				// 取得した用紙幅・用紙長を設定する。
				paperWidthCapability.SetObjectValue(beforePaperWidth, false);
				paperLengthCapability.SetObjectValue(beforePaperLength, false);

				// 処理前の長尺状態に復元する。
				Capability.SetBasicCapability(Capabilities.ExtLongPage, isLongPageEnable ? 1 : 0, TwainType.Bool, m_applicationId, m_sourceId, false);
			}
			else
			{
				// 用紙サイズを引いたTWAIN値を取得して
				TwainConstants.TwainPaperSizeKind twainPaperSize = Utilities.ConvertToDriverPaperSize(paperSizeKind);
				// A kind with no driver equivalent (None) leaves orientation and size untouched.
				if (twainPaperSize != TwainConstants.TwainPaperSizeKind.None)
				{
					// 用紙サイズの予定値を設定する。
					Capability.SetCapability(Capabilities.Orientation, (Int16)0, m_applicationId, m_sourceId, false);
					Capability.SetCapability(Capabilities.Supportedsizes, (Int16)twainPaperSize, m_applicationId, m_sourceId, false);
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// Driverのドライバプロファイルを保存する
		/// </summary>
		/// <param name="scanSettingsInfo"></param>
		private void SaveDriverProfile(ScanSettingsInfo scanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// ドライバプロファイルを保存する。
			TwainSettingFile twainSettingFile = new TwainSettingFile();
			// The structure's own marshalled size is sent in Size.
			twainSettingFile.Size = (UInt16)Marshal.SizeOf(twainSettingFile);

			// 新規作成かどうか
			if (scanSettingsInfo.IsAddMode)
			{
				// New profiles get their title copied into a 256-byte buffer in the default code
				// page. A title longer than 256 bytes makes CopyTo throw.
				Byte[] description = new Byte[256];
				Byte[] titleDescriptionString = Encoding.Default.GetBytes(scanSettingsInfo.DriverProfile.DriverProfileDescription);
				titleDescriptionString.CopyTo(description, 0);

				twainSettingFile.Description = description;
				// 0指定の場合は、新規作成される。
				twainSettingFile.SettingNumber = 0;
			}
			else
			{
				// 上書き保存の場合は、同じプロファイルIndexを設定する。
				TwainErrorCode twainErrorGetDriverProfileIndexList = TwainErrorCode.Success;
				// When overwriting, DriverProfileIndex is used as a position in the driver's index
				// list and the number found there is sent. The position must be above 0 and below
				// the list length; otherwise SettingNumber keeps its default.
				List<Object> driverProfileIndexList = GetDriverProfileItemList(m_applicationId,
																			   m_sourceId,
																			   true,
																			   ref twainErrorGetDriverProfileIndexList);

				if ((twainErrorGetDriverProfileIndexList == TwainErrorCode.Success) &&
					(scanSettingsInfo.DriverProfile.DriverProfileIndex > 0) && (scanSettingsInfo.DriverProfile.DriverProfileIndex < driverProfileIndexList.Count))
				{
					twainSettingFile.SettingNumber = (UInt32)driverProfileIndexList[(int)scanSettingsInfo.DriverProfile.DriverProfileIndex];
				}
			}

			Object datObject = twainSettingFile;

			// In add mode the structure is read back after the Set, which is where the newly
			// assigned SettingNumber comes from.
			TwainErrorCode twainErrorCode = DoTriplet(DataGroup.Control,
													  DataArgumentType.DatExtSettingFile,
													  Message.Set,
													  scanSettingsInfo.IsAddMode,
													  ref datObject);

			if (twainErrorCode != TwainErrorCode.Success)
			{
				DetailErrorCode detailErrorCode = DetailErrorCode.SaveDriverProfileUnsupport;

				// The detail code depends on the source's TWAIN version as judged by
				// IsOverTwainVersion against "1.21": SaveDriverProfileError when it passes,
				// SaveDriverProfileUnsupport otherwise.
				if (Utilities.IsOverTwainVersion(SourceId.Version.Info, "1.21"))
				{
					detailErrorCode = DetailErrorCode.SaveDriverProfileError;
				}

				TwainException twainException = new TwainException(ErrorCode.FailedSetScanSettingsInfo, detailErrorCode, twainErrorCode);
				Logger.Default.Error(String.Format("Failed to Save DriverProfile.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// The new number is copied into the caller's profile item, so a later overwrite
			// targets the profile just created.
			if (scanSettingsInfo.IsAddMode)
			{
				scanSettingsInfo.DriverProfile.DriverProfileIndex = twainSettingFile.SettingNumber;
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// イメージされた情報を取得する
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		private TwainPageInfo GetImageInfo(Settings settings, ScanParam param)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			TwainPageInfo twainPageInfo = new TwainPageInfo();
			twainPageInfo.ScannedFileName = param.CurrentFileName;

			// All six info slots are created, but only side, frame and page are always requested.
			// Blank page, patch code and raw-data rotation receive an InfoID only when settings
			// ask for them.
			TwainExtImageInfo imageInfo = new TwainExtImageInfo();
			imageInfo.TwainPageSide = new TwainInfo();
			imageInfo.TwainFrameNumber = new TwainInfo();
			imageInfo.TwainPageNumber = new TwainInfo();
			imageInfo.TwainBlankPageMark = new TwainInfo();
			imageInfo.TwainPatchCode = new TwainInfo();
			imageInfo.TwainAscRawDataRotation = new TwainInfo();

			// イメージ情報に設定制御を行います。
			imageInfo.TwainPageSide.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtImageSide;
			imageInfo.TwainFrameNumber.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtFrameNumber;
			imageInfo.TwainPageNumber.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtPageNumber;

			// An empty MarkSet skips both the blank-page request and the AIQC/multi-feed state
			// read.
			if (settings.MarkSet.Count > 0)
			{
				// 白紙検知マーク
				if (settings.MarkSet.Contains(TwainConstants.MarkType.BlankPage))
				{
					imageInfo.TwainBlankPageMark.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtBlankPageMark;
				}

				// AIQC紙間マークと、重送検知マーク
				GetAIQCMultiFeedMark(settings.MarkSet, twainPageInfo.MarkList);
			}

			// バーコード
			if (settings.PatchCodeEnabled && (settings.PatchCodeSet.Count > 0))
			{
				imageInfo.TwainPatchCode.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtPatchCode;
			}
			// 回転情報
			if (settings.ASCSetting.IsAfterScanCorrectionEnable)
			{
				imageInfo.TwainAscRawDataRotation.InfoID = (UInt16)TwainExtImageInfo.ExtInfoID.ExtAscRawDataRotation;
			}

			// 取得したイメージ情報を設定して
			imageInfo.NumInfos = 6;
			// NumInfos is fixed at 6, matching the six slots, requested or not. The structure is
			// read back after the Get, and side 2 counts as back and any other value as front.
			Object datObject = imageInfo;

			// イメージ情報を取得して
			DoTriplet(DataGroup.Image, DataArgumentType.ExtImageInfo, Message.Get, false, ref datObject);

			// 表面か判定
			twainPageInfo.IsFront = (imageInfo.TwainPageSide.Item != 2);

			// ストリーム番号の取得
			twainPageInfo.StreamCounter = Utilities.GetStreamCounter(scanParam.StreamCountInfos,
																	 (int)imageInfo.TwainFrameNumber.Item,
																	 twainPageInfo.IsFront);

			// ページ番号の取得
			twainPageInfo.PageNumber = (Int32)imageInfo.TwainPageNumber.Item;

			// 白紙
			if (imageInfo.TwainBlankPageMark.Item == 1)
			{
				// Blank is reported only for item value 1.
				twainPageInfo.MarkList.Add(TwainConstants.MarkType.BlankPage);
			}

			// バーコード
			if (settings.PatchCodeEnabled && settings.PatchCodeSet.Count > 0 && imageInfo.TwainPatchCode.ReturnCode == 0)
			{
				// A patch code is accepted only when the info's return code is 0 and the value is
				// a defined PatchCodeType; anything else reports None.
				if (Enum.IsDefined(typeof(TwainConstants.PatchCodeType), (int)imageInfo.TwainPatchCode.Item))
				{
					twainPageInfo.PatchCode = (TwainConstants.PatchCodeType)imageInfo.TwainPatchCode.Item;
				}
				else
				{
					twainPageInfo.PatchCode = TwainConstants.PatchCodeType.None;
				}
			}
			// 回転情報
			if (settings.ASCSetting.IsAfterScanCorrectionEnable)
			{
				// Rotation falls back to Rotation_0 when the reported value is not a defined
				// TwainRotation.
				if (Enum.IsDefined(typeof(TwainConstants.TwainRotation), (int)imageInfo.TwainAscRawDataRotation.Item))
				{
					twainPageInfo.ASCRawDataRotation = (TwainConstants.TwainRotation)imageInfo.TwainAscRawDataRotation.Item;
				}
				else
				{
					twainPageInfo.ASCRawDataRotation = TwainConstants.TwainRotation.Rotation_0;
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainPageInfo;
		}

		/// <summary>
		/// AIQC紙間マークと、重送検知マークの情報を判定させる。
		/// </summary>
		/// <param name="twainMarkSet"></param>
		/// <param name="twainMarkList"></param>
		private void GetAIQCMultiFeedMark(HashSet<TwainConstants.MarkType> twainMarkSet,
										  List<TwainConstants.MarkType> twainMarkList)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// AIQC紙間マークを設定する。
			Boolean isAIQC = twainMarkSet.Contains(TwainConstants.MarkType.AIQC);
			// 重送検知マークを設定する。
			Boolean isMultiFeed = twainMarkSet.Contains(TwainConstants.MarkType.MultiFeed);

			// The state is read once, and only when one of the two marks is requested.
			Int32 aiqcMultiFeedState = 0;
			if (isAIQC || isMultiFeed)
			{
				// AIQC紙間マークと、重送検知マークが設定されているのです。
				Capability capability = new Capability(Capabilities.ExtAIQCState, TwainType.UInt32, m_applicationId, m_sourceId);
				BasicCapabilityResult basicCapabilityResult = capability.GetBasicValue(true, false);
				aiqcMultiFeedState = basicCapabilityResult.RawBasicValue;
			}

			if (isAIQC)
			{
				// Bit 0x1 marks AIQC and bit 0x2 multi-feed. For example, state 3 with both marks
				// requested adds both; state 2 with only AIQC requested adds nothing.
				if ((aiqcMultiFeedState & 0x00000001) == 0x00000001)
				{
					twainMarkList.Add(TwainConstants.MarkType.AIQC);
				}
			}

			if (isMultiFeed)
			{
				if ((aiqcMultiFeedState & 0x00000002) == 0x00000002)
				{
					twainMarkList.Add(TwainConstants.MarkType.MultiFeed);
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// TwainArray値のGetまたはSetを行い、TwainArrayのハンドルに情報を設定・取得を行います。
		/// </summary>
		/// <returns></returns>
		private TwainErrorCode DoTwainArray(Capabilities cap, Boolean isGet, ref TwainArray twainArray)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// twainArrayPtr is the global handle; twainArrayParentPtr is its locked address, which
			// is what the Set passes.
			IntPtr twainArrayPtr = IntPtr.Zero,
				twainArrayParentPtr = IntPtr.Zero;

			TwainErrorCode twainErrorCode = TwainErrorCode.Error;
			TwainCapability twainCapability = null;
			try
			{
				if (!isGet)
				{
					// The Set buffer is ItemType (2 bytes), NumItems (4 bytes) and 2 bytes per
					// item. For 3 items that is 2 + 4 + 6 = 12 bytes; each item is written as a
					// 16-bit value.
					Int32 twainArrayLength = Marshal.SizeOf(twainArray.ItemType)
											+ Marshal.SizeOf(twainArray.NumItems)
											+ 2 * (Int32)twainArray.NumItems;

					twainArrayPtr = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, twainArrayLength);
					twainArrayParentPtr = Kernel32Native.GlobalLock(twainArrayPtr);
					IntPtr q = twainArrayParentPtr;
					Marshal.WriteInt16(q, (Int16)twainArray.ItemType);
					q = IntPtr.Add(q, Marshal.SizeOf(twainArray.ItemType));
					Marshal.WriteInt32(q, (Int32)twainArray.NumItems);
					q = IntPtr.Add(q, Marshal.SizeOf(twainArray.NumItems));
					if (twainArray.ItemList != null)
					{
						for (int i = 0; i < twainArray.ItemList.Length; i++)
						{
							UInt16 value = twainArray.ItemList[i];
							Marshal.WriteInt16(q, (Int16)value);
							// The pointer is not advanced past the last item, so writes stay
							// inside the 12-byte example buffer.
							if (i < twainArray.ItemList.Length - 1)
							{
								q = IntPtr.Add(q, Marshal.SizeOf(value));
							}
						}
					}
				}

				// The capability object is created with type UInt8 for both directions; the item
				// type actually sent is the one in the array header.
				Capability capability = new Capability(cap, TwainType.UInt8, m_applicationId, m_sourceId);

				BasicHandleCapabilityResult basicHandleCapabilityResult
					= (isGet) ? capability.GetHandleValue(false) : capability.SeHandleValue(twainArrayParentPtr, false);
				twainCapability = basicHandleCapabilityResult.HandleTwainCapability;
				twainErrorCode = basicHandleCapabilityResult.TwainErrorCode;

				// Any non-success code is turned into an exception, so this method either returns
				// Success or throws DoTwainArrayError.
				if (twainErrorCode != TwainErrorCode.Success)
				{
					throw new Exception(twainErrorCode.ToString());
				}

				// The Get result is read back with the same layout and allocates ItemList with
				// NumItems 16-bit entries; a zero handle leaves twainArray unchanged.
				if (isGet)
				{
					twainArrayPtr = twainCapability.ReadBackValue(false);

					if (twainArrayPtr != IntPtr.Zero)
					{
						twainArrayParentPtr = Kernel32Native.GlobalLock(twainArrayPtr);
						IntPtr s = twainArrayParentPtr;

						twainArray.ItemType = (UInt16)Marshal.ReadInt16(s);
						s = IntPtr.Add(s, Marshal.SizeOf(twainArray.ItemType));
						twainArray.NumItems = (UInt32)Marshal.ReadInt32(s);
						s = IntPtr.Add(s, Marshal.SizeOf(twainArray.NumItems));

						twainArray.ItemList = new UInt16[twainArray.NumItems];
						for (int i = 0; i < twainArray.ItemList.Length; i++)
						{
							twainArray.ItemList[i] = (UInt16)Marshal.ReadInt16(s);

							if (i < twainArray.ItemList.Length - 1)
							{
								s = IntPtr.Add(s, 2);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The capability wrapper is disposed on both the error and the success path before
				// leaving.
				if (twainCapability != null)
				{
					twainCapability.Dispose();
				}
				TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.DoTwainArrayError, TwainErrorCode.Error, ex.Message);
				Logger.Default.Error(String.Format("Failed to DoSetTwainArrayError.{0}", Utilities.GetExceptionMessage(twainException)));
				throw twainException;
			}

			if (twainCapability != null)
			{
				twainCapability.Dispose();
			}

			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// DSへ転送を行います。
		/// </summary>
		/// <returns></returns>
		private TwainErrorCode DoTriplet(DataGroup dg, DataArgumentType dat, Message msg, Boolean isSetAndGet, ref Object datObject)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The object is marshalled into moveable global memory of its marshalled size, and the
			// locked address is what the DSM receives.
			IntPtr memoryPtr3 = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, Marshal.SizeOf(datObject));
			IntPtr memoryPtr4 = Kernel32Native.GlobalLock(memoryPtr3);
			try
			{
				// A marshalling failure frees the memory and raises DoTripletError before any
				// triplet is sent.
				Marshal.StructureToPtr(datObject, memoryPtr4, false);
			}
			catch (Exception ex)
			{
				if (memoryPtr3 != IntPtr.Zero)
				{
					Kernel32Native.GlobalUnlock(memoryPtr3);
					Kernel32Native.GlobalFree(memoryPtr3);
					memoryPtr3 = IntPtr.Zero;
				}
				TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.DoTripletError, TwainErrorCode.Error, ex.Message);
				Logger.Default.Error(String.Format("Failed to DoTriplet.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Kernel32Native.GlobalUnlock(memoryPtr3);
			// The DSM's return code is returned, not thrown, so each caller decides what a failure
			// means.
			TwainErrorCode twainErrorCode
					= TwainNative.GetTwainNative().DsmIdentityExp(m_applicationId,
																  m_sourceId,
																  dg,
																  dat,
																  msg,
																  memoryPtr4);
			// Data is read back for Get, and for Set only when isSetAndGet is true.
			// PtrToStructure(IntPtr, Object) rejects boxed value types, so datObject must be a
			// class instance, which is how callers see the returned fields.
			if ((msg == Message.Get) || ((msg == Message.Set) && (isSetAndGet != false)))
			{
				try
				{
					Marshal.PtrToStructure(memoryPtr4, datObject);
				}
				catch (Exception ex)
				{
					if (memoryPtr3 != IntPtr.Zero)
					{
						Kernel32Native.GlobalFree(memoryPtr3);
						memoryPtr3 = IntPtr.Zero;
					}
					TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.DoTripletError, TwainErrorCode.Error, ex.Message);
					Logger.Default.Error(String.Format("Failed to DoTriplet.{0}", Utilities.GetExceptionMessage(twainException)));
					Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
					throw twainException;
				}
			}

			// The memory is freed after every call; pointers inside the structure, such as source
			// stream buffers, belong to the caller.
			if (memoryPtr3 != IntPtr.Zero)
			{
				Kernel32Native.GlobalFree(memoryPtr3);
				memoryPtr3 = IntPtr.Zero;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainErrorCode;
		}

		/// <summary>
		/// TWAINのマーク制御を有効にして、設定する
		/// </summary>
		/// <param name="settings"></param>
		private void SetTwainMarkSettings(Settings settings)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			HashSet<TwainConstants.MarkType> twainMarkSet = settings.MarkSet;

			// Blank-page marking writes AutoDiscardBlankPages -1 and switches on the blank-page
			// control extension 1.
			if (twainMarkSet.Contains(TwainConstants.MarkType.BlankPage))
			{
				Capability.SetBasicCapability(Capabilities.AutoDiscardBlankPages, -1, TwainType.Int16, m_applicationId, m_sourceId, false);
				Capability.SetCapability(Capabilities.ExtBlankPageControlEnable, (Int16)1, m_applicationId, m_sourceId, false);
			}

			Int32 aiqcMultiFeedState = 0;

			// AIQC紙間マーク
			Boolean isAIQC = twainMarkSet.Contains(TwainConstants.MarkType.AIQC);
			// 重送検知マーク
			Boolean isMultiFeed = twainMarkSet.Contains(TwainConstants.MarkType.MultiFeed);

			Boolean isAIQCMark = isAIQC;
			Boolean isMultiFeedMark = isMultiFeed;
			if (isAIQCMark || isMultiFeedMark)
			{
				// The handler may clear either mark through the ref flags; returning false aborts
				// the scan with AIQCMultiFeedMarkForAutoSelectedScannerCheckError.
				if (this.checkAiqcMarkEvent != null)
				{
					Boolean isResult = this.checkAiqcMarkEvent(m_sourceId.ProductName, ref isAIQCMark, ref isMultiFeedMark);

					if (!isResult)
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.AIQCMultiFeedMarkForAutoSelectedScannerCheckError, TwainErrorCode.Error);
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw twainException;
					}
				}

				// Each kept mark is validated against the driver's current settings and
				// contributes its bit. A mark the handler cleared is removed from
				// settings.MarkSet, so GetImageInfo no longer reports it. For example, both
				// requested and multi-feed cleared gives state 0x1 and removes MultiFeed.
				if (isAIQCMark)
				{
					CheckAIQCMarkSettings();
					aiqcMultiFeedState |= 0x00000001;
				}
				else if (isAIQC)
				{
					// 無いマークの場合は設定リストから削除する
					settings.MarkSet.Remove(TwainConstants.MarkType.AIQC);
				}


				if (isMultiFeedMark)
				{
					CheckMultiFeedMarkSettings();
					aiqcMultiFeedState |= 0x00000002;
				}
				else if (isMultiFeed)
				{
					// 無いマークの場合は設定リストから削除する
					settings.MarkSet.Remove(TwainConstants.MarkType.MultiFeed);
				}
			}

			// The check capability is written only when at least one bit is set; a state of 0
			// leaves the driver value alone.
			if (aiqcMultiFeedState != 0x00000000)
			{
				Capability.SetBasicCapability(Capabilities.ExtAIQCCheck, aiqcMultiFeedState, TwainType.UInt32, m_applicationId, m_sourceId, false);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// AIQC紙間マークの情報が正しいかチェックを行う
		/// </summary>
		private void CheckAIQCMarkSettings()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// AIQC needs automatic cropping, deskew, or background color value 0x0020 to be on in
			// the driver.
			Boolean isAutoCroppingEnable = Capability.GetBoolCapability(Capabilities.Automaticborderdetection, m_applicationId, m_sourceId, true, false);
			Boolean isAutoDeskewEnable = Capability.GetBoolCapability(Capabilities.Automaticdeskew, m_applicationId, m_sourceId, true, false);
			UInt16 backGroundColorValue
				= Capability.GetUInt16Capability(Capabilities.ExtBackGroundColor, m_applicationId, m_sourceId, true, false);

			// For a source whose product name contains a particular model string
			// (case-insensitive), AIQC also requires that reading the AIQC check capability
			// succeeds; a failed read or an exception marks the settings invalid.
			Boolean isAIQC5950EnableInvalid = false;
			// fi-5950で、AIQCチェックが取得できない場合
			if (m_sourceId.ProductName.IndexOf("fi-5950", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				try
				{
					Capability capability = new Capability(Capabilities.ExtAIQCCheck, TwainType.UInt32, m_applicationId, m_sourceId);
					BasicCapabilityResult basicCapabilityResult = capability.GetBasicValue(true, false);

					isAIQC5950EnableInvalid = !(basicCapabilityResult.TwainErrorCode == TwainErrorCode.Success);
				}
				catch
				{
					isAIQC5950EnableInvalid = true;
				}
			}

			// The first condition that holds wins: cropping gives 0x0003, deskew 0x0005,
			// background 0x0020 gives 0x0004, and none of them leaves 0, which is rejected.
			Int32 aiqcEnable = 0;
			if (isAutoCroppingEnable)
			{
				aiqcEnable = 0x0003;
			}
			else if (isAutoDeskewEnable)
			{
				aiqcEnable = 0x0005;
			}
			else if (backGroundColorValue == 0x0020)
			{
				aiqcEnable = 0x0004;
			}

			if (isAIQC5950EnableInvalid || !(aiqcEnable == 0x0003 || aiqcEnable == 0x0004 || aiqcEnable == 0x0005))
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.CheckAIQCSettingsError, TwainErrorCode.Error);
				Logger.Default.Error(String.Format("Failed to Check AIQC Mark Settings.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 重送検知マークの情報が正しいかチェックを行う
		/// </summary>
		private void CheckMultiFeedMarkSettings()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			UInt16 doubleFeedDetectIgnorePaperEnable
				= Capability.GetUInt16Capability(Capabilities.ExtDoubleFeedControl, m_applicationId, m_sourceId, true, false);

			// Only double-feed control values 2, 3 and 4 allow the multi-feed mark; any other
			// value, including 0, throws CheckMultiFeedSettingsError.
			if (!(doubleFeedDetectIgnorePaperEnable == 0x0002 ||
					doubleFeedDetectIgnorePaperEnable == 0x0003 ||
					doubleFeedDetectIgnorePaperEnable == 0x0004))
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.CheckMultiFeedSettingsError, TwainErrorCode.Error);
				Logger.Default.Error(String.Format("Failed to Check MultiFeed Mark Settings.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// TWAINのバーコード制御を有効にして、設定する
		/// </summary>
		/// <param name="settings"></param>
		private void SetTwainPatchCodeSettings(Settings settings)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Patch codes are configured only when enabled and at least one code type is selected.
			if (settings.PatchCodeEnabled && (settings.PatchCodeSet.Count > 0))
			{
				// バーコードを使用する前に後処理区分動作モードを変更にする
				TwainConstants.ExtJobControlMode nowDriverExtJobControlMode
					= (TwainConstants.ExtJobControlMode)Capability.GetUInt16Capability(Capabilities.ExtJobControlMode, m_applicationId, m_sourceId, true, false);

				// If the driver's job-control mode is currently PatchCode, JobControl is switched
				// to 0 before patch detection is enabled.
				if (TwainConstants.ExtJobControlMode.PatchCode == nowDriverExtJobControlMode)
				{
					Capability.SetCapability(Capabilities.JobControl, (Int16)0, m_applicationId, m_sourceId, false);
				}

				// バーコード制御を有効
				Capability.SetCapability(Capabilities.ExtDetectPatchCode, true, m_applicationId, m_sourceId, false);

				// バーコード制御で利用するバーコードタイプを探して
				UInt16[] patchCodeList = new UInt16[settings.PatchCodeSet.Count];
				// The set is copied in enumeration order, which becomes the search priority order
				// sent to the driver.
				HashSet<TwainConstants.PatchCodeType>.Enumerator patchCodeSetEnumurator = settings.PatchCodeSet.GetEnumerator();
				int patchCodeIndex = 0;
				while (patchCodeSetEnumurator.MoveNext())
				{
					patchCodeList[patchCodeIndex] = (UInt16)patchCodeSetEnumurator.Current;
					++patchCodeIndex;
				}

				// The codes are sent as a UInt16 TW_ARRAY; DoTwainArray throws if the driver
				// rejects them.
				TwainArray twainPatchCodeArray = new TwainArray();
				twainPatchCodeArray.ItemType = (UInt16)TwainType.UInt16;
				twainPatchCodeArray.NumItems = (UInt32)settings.PatchCodeSet.Count;
				twainPatchCodeArray.ItemList = patchCodeList;

				DoTwainArray(Capabilities.Patchcodesearchpriorities, false, ref twainPatchCodeArray);
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 解像度情報をチェックする。
		/// </summary>
		/// <param name="resolutionSettings"></param>
		private void CheckResolutions(ScanSettingsInfo resolutionSettings)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			// 解像度値を取得する。
			foreach (PixelTypeInfo pixelTypeInfo in resolutionSettings.PixelTypeInfoList)
			{
				foreach (PaperResolution paperResolution in pixelTypeInfo.PaperResolutionList)
				{
					// Every resolution of every side must be at least 200; for example 150, or 0
					// from a failed camera switch, aborts with CheckResolutionError.
					if (paperResolution.ResolutionValue < 200)
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.CheckResolutionError, TwainErrorCode.Error);
						Logger.Default.Error(String.Format("Failed to Check Resolutions.{0}", Utilities.GetExceptionMessage(twainException)));
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw twainException;
					}
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 号口番号を取得する
		/// </summary>
		/// <param name="settedScanSettingsInfo"></param>
		private void GetStreamInfo(ScanSettingsInfo settedScanSettingsInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());

			ScanSettingsInfo settedOrDriverScanSettingsInfo = null;
			Boolean isSplitImageEnable = false;
			// Given settings decide divide mode directly. Without them, the driver's split-image
			// flag decides, and only when it is on is the stream-only information read and marked
			// as divide mode.
			if (settedScanSettingsInfo != null)
			{
				settedOrDriverScanSettingsInfo = settedScanSettingsInfo;
				isSplitImageEnable = settedOrDriverScanSettingsInfo.IsDriverDivideMode;
			}
			else
			{
				// ドライバから読み取った時
				isSplitImageEnable = Capability.GetBoolCapability(Capabilities.ExtSplitImage, m_applicationId, m_sourceId, true, false);
				if (isSplitImageEnable)
				{
					settedOrDriverScanSettingsInfo = GetScanSettingsInfo(null, TwainConstants.GetScanSettingsInfoMode.OnlyGetStreamInfo);
					settedOrDriverScanSettingsInfo.IsDriverDivideMode = true;
				}
			}

			// Stream counts exist only in divide mode; otherwise StreamCountInfos is null and
			// GetImageInfo passes that null to GetStreamCounter.
			if (isSplitImageEnable)
			{
				scanParam.StreamCountInfos = Utilities.GetStreamCountInfoFromSettingsInfo(settedOrDriverScanSettingsInfo);
			}
			else
			{
				scanParam.StreamCountInfos = null;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 修正用のソースファイルの保存と削除を行います
		/// </summary>
		/// <param name="param"></param>
		private void SourceStreamFileProcess(Settings settings, ScanParam param)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// Raw data is saved only when correction is enabled, the scan settings allow assisted
			// scanning and the driver accepted the assist extension; otherwise the method does
			// nothing.
			if (settings.ASCSetting.IsAfterScanCorrectionEnable &&
				param.IsAssistedScanEnableFromScanSettings &&
				settings.ASCSetting.IsASCDriverSupport)
			{
				if (settings.ASCSetting.IsASCScan)
				{
					// Both paths are derived from file names: the stored raw pair from AscFilePath
					// and the target pair from CurrentFileName, which SetFileXfer set for this
					// page.
					ASCSourceStreamFilePath ascSourceStreamFilePath = Utilities.GetASCSourceStreamFilePathFromTempFilePath(settings.ASCSetting.AscFilePath);
					ASCSourceStreamFilePath saveSourceStreamFilePath = Utilities.GetASCSourceStreamFilePathFromTempFilePath(param.CurrentFileName);

					// リコピー画像の場合には、このタイミングでS2Tコピーを行う。
					try
					{
						// File.Copy without an overwrite flag throws if the target already exists;
						// that and any other copy error become GetSourceStreamFromDriverError.
						File.Copy(ascSourceStreamFilePath.SourceStreamImgFilePath, saveSourceStreamFilePath.SourceStreamImgFilePath);
						File.Copy(ascSourceStreamFilePath.SourceStreamInfoFilePath, saveSourceStreamFilePath.SourceStreamInfoFilePath);
					}
					catch (Exception ex)
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromDriverError, TwainErrorCode.Error, ex.Message);
						Logger.Default.Error(String.Format("Failed to Copy RawData.{0}", Utilities.GetExceptionMessage(twainException)));
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw twainException;
					}
				}
				else
				{
					// ドライバから、SourceStreamを取得して
					IntPtr sourceImageHandle = IntPtr.Zero;
					IntPtr sourceInfoHandle = IntPtr.Zero;
					// The driver's raw image and info buffers are read and written next to the
					// saved page file. The global handles they use are freed in the finally block
					// whether or not writing succeeded.
					try
					{
						TwainSourceStream twainSourceStream = GetSourceStreamFromDriver(ref sourceImageHandle, ref sourceInfoHandle);

						//　取得した画像を、保存元の場所に保存する
						WriteSourceStreamToFile(twainSourceStream, param.CurrentFileName);
					}
					catch (TwainException twainException)
					{
						Logger.Default.Error(String.Format("Failed to GetSourceStreamFromDriver Or WriteSourceStreamToFile.{0}", Utilities.GetExceptionMessage(twainException)));
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw;
					}
					catch (Exception ex)
					{
						TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromDriverError, TwainErrorCode.Error, ex.Message);
						Logger.Default.Error(String.Format("Failed to GetSourceStreamFromDriver Or WriteSourceStreamToFile.{0}", Utilities.GetExceptionMessage(twainException)));
						Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
						throw twainException;
					}
					finally
					{
						// The handles are freed only when non-zero, because
						// GetSourceStreamFromDriver already frees and zeroes them on its own
						// failure path.
						if (sourceImageHandle != IntPtr.Zero)
						{
							Kernel32Native.GlobalFree(sourceImageHandle);
							sourceImageHandle = IntPtr.Zero;
						}

						if (sourceInfoHandle != IntPtr.Zero)
						{
							Kernel32Native.GlobalFree(sourceInfoHandle);
							sourceInfoHandle = IntPtr.Zero;
						}
					}
				}
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// Twainドライバから、画像データを取得する。
		/// </summary>
		private TwainSourceStream GetSourceStreamFromDriver(ref IntPtr sourceImageHandle, ref IntPtr sourceInfoHandle)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The scanner-info array is pre-sized to 16 bytes so the structure marshals with its
			// full fixed size.
			TwainSourceStream twainSourceStream = new TwainSourceStream();
			twainSourceStream.ScannerInfo = new TwainScannerInfo();
			twainSourceStream.ScannerInfo.ScannerInfos = new Byte[16];

			// SourceImageSizeを取得する
			twainSourceStream.Size = (UInt16)Marshal.SizeOf(twainSourceStream);
			Object twainSourceStreamObject = twainSourceStream;
			// The first Get is sent with null buffers so that the driver reports SourceImageSize
			// and SourceInfoSize into the read-back object.
			TwainErrorCode twainErrorCode = DoTriplet(DataGroup.Image,
													  DataArgumentType.DatExtSourceStream,
													  Message.Get,
													  false,
													  ref twainSourceStreamObject);

			if (twainErrorCode != TwainErrorCode.Success)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromDriverError, twainErrorCode);
				Logger.Default.Error(String.Format("Failed to GetSourceStreamSizeFromDriverError.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// SourceImage,SourceInfoのハンドルを作成して
			sourceImageHandle = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, (Int32)twainSourceStream.SourceImageSize);
			// Buffers of the reported sizes are allocated and locked, and their addresses are
			// placed in the same object for the second Get.
			sourceInfoHandle = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, (Int32)twainSourceStream.SourceInfoSize);
			twainSourceStream.SourceImage = Kernel32Native.GlobalLock(sourceImageHandle);
			twainSourceStream.SourceInfo = Kernel32Native.GlobalLock(sourceInfoHandle);

			// SourceStreamから画像情報を取得する
			twainErrorCode = DoTriplet(DataGroup.Image,
													  DataArgumentType.DatExtSourceStream,
													  Message.Get,
													  false,
													  ref twainSourceStreamObject);

			// On failure of the second Get, both buffers are unlocked and freed, and the handles
			// are zeroed so the caller's finally block skips them.
			if (twainErrorCode != TwainErrorCode.Success)
			{
				if (sourceImageHandle != IntPtr.Zero)
				{
					Kernel32Native.GlobalUnlock(sourceImageHandle);
					Kernel32Native.GlobalFree(sourceImageHandle);
					sourceImageHandle = IntPtr.Zero;
				}

				if (sourceInfoHandle != IntPtr.Zero)
				{
					Kernel32Native.GlobalUnlock(sourceInfoHandle);
					Kernel32Native.GlobalFree(sourceInfoHandle);
					sourceInfoHandle = IntPtr.Zero;
				}
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromDriverError, twainErrorCode);
				Logger.Default.Error(String.Format("Failed to GetSourceStreamFromDriverError.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}

			// SourceImage,SourceInfoのハンドルをUnlockする
			Kernel32Native.GlobalUnlock(sourceImageHandle);
			// On success the caller receives the handles through ref and must free them;
			// SourceStreamFileProcess does so in its finally block.
			Kernel32Native.GlobalUnlock(sourceInfoHandle);
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainSourceStream;
		}

		/// <summary>
		/// メモリ上に保存されているソースファイルをファイルに保存する
		/// </summary>
		private void WriteSourceStreamToFile(TwainSourceStream twainSourceStream, String filePath)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// The raw image and info file names are derived from the page file path, the same
			// derivation the copy path and GetSourceStreamFromFile use.
			ASCSourceStreamFilePath ascSourceStreamFilePath = Utilities.GetASCSourceStreamFilePathFromTempFilePath(filePath);

			Boolean isGetSourceSuccess = false;
			// errorFilePath follows progress: it names the image file until that write succeeds,
			// then the info file, so the exception points at the file that failed.
			String errorFilePath = ascSourceStreamFilePath.SourceStreamImgFilePath;

			// 画像データをファイル出力
			if (Utilities.WriteMemoryToFile(twainSourceStream.SourceImage,
											ascSourceStreamFilePath.SourceStreamImgFilePath,
											(int)twainSourceStream.SourceImageSize,
											524288,
											0))
			{
				errorFilePath = ascSourceStreamFilePath.SourceStreamInfoFilePath;
				// 画像情報ファイル出力
				Byte[] scannerBytes = twainSourceStream.ScannerInfo.ScannerInfos;
				// The info file is the 16 scanner-info bytes followed by SourceInfoSize minus 16
				// bytes from SourceInfo. GetSourceStreamFromFile reads the file back with the same
				// split.
				if (Utilities.WriteMemoryToFile(scannerBytes,
												ascSourceStreamFilePath.SourceStreamInfoFilePath,
												16,
												524288,
												0)
					&&
					Utilities.WriteMemoryToFile(twainSourceStream.SourceInfo,
												ascSourceStreamFilePath.SourceStreamInfoFilePath,
												(int)twainSourceStream.SourceInfoSize - 16,
												524288,
												16))
				{
					isGetSourceSuccess = true;
				}
			}

			if (!isGetSourceSuccess)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.WriteSourceStreamToFileError, TwainErrorCode.Error, errorFilePath);
				Logger.Default.Error(String.Format("Failed to WriteSourceStreamToFileError.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// 指定したのファイルから、画像データを取得する。
		/// </summary>
		private TwainSourceStream GetSourceStreamFromFile(String filePath, ref IntPtr sourceImageHandle, ref IntPtr sourceInfoHandle)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			// This mirrors WriteSourceStreamToFile: the file pair is derived from the given path,
			// and the image and info are read into newly allocated global memory returned through
			// the ref handles.
			ASCSourceStreamFilePath ascSourceStreamFilePath = Utilities.GetASCSourceStreamFilePathFromTempFilePath(filePath);

			TwainSourceStream twainSourceStream = new TwainSourceStream();
			twainSourceStream.ScannerInfo = new TwainScannerInfo();
			twainSourceStream.Size = (UInt16)Marshal.SizeOf(twainSourceStream);

			Boolean isGetSourceSuccess = false;
			String errorFilePath = ascSourceStreamFilePath.SourceStreamImgFilePath;
			// ファイルから画像を引いて
			Int32 imageLength = Utilities.GetFileSize(ascSourceStreamFilePath.SourceStreamImgFilePath);
			// The image size is the whole image file's length.
			twainSourceStream.SourceImageSize = (UInt32)imageLength;
			if (Utilities.ReadFileToMemory(ascSourceStreamFilePath.SourceStreamImgFilePath, ref twainSourceStream.SourceImage, ref sourceImageHandle, imageLength, 524288, 0))
			{
				errorFilePath = ascSourceStreamFilePath.SourceStreamInfoFilePath;
				Int32 infoLength = Utilities.GetFileSize(ascSourceStreamFilePath.SourceStreamInfoFilePath);
				// SourceInfoSize is the info file length minus the 16-byte scanner-info header;
				// for a 1000-byte file it is 984.
				twainSourceStream.SourceInfoSize = (UInt32)(infoLength - 16);
				// The first 16 bytes fill ScannerInfos, and the remaining bytes go to a separate
				// global buffer.
				if (Utilities.ReadFileToMemory(ascSourceStreamFilePath.SourceStreamInfoFilePath, out twainSourceStream.ScannerInfo.ScannerInfos, 16, 524288, 0))
				{
					infoLength = infoLength - 16;
					if (Utilities.ReadFileToMemory(ascSourceStreamFilePath.SourceStreamInfoFilePath, ref twainSourceStream.SourceInfo, ref sourceInfoHandle, infoLength, 524288, 16))
					{
						isGetSourceSuccess = true;
					}
				}
			}

			if (!isGetSourceSuccess)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromFileError, TwainErrorCode.Error, errorFilePath);
				Logger.Default.Error(String.Format("Failed to GetSourceStreamFromFileError.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return twainSourceStream;
		}

		/// <summary>
		/// ScannerInfoをドライバに直接設定する
		/// </summary>
		/// <param name="twainScannerInfo"></param>
		private void SetScannerInfoToDriver(TwainScannerInfo twainScannerInfo)
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			IntPtr diskImportModeDllHandle = DataSourceManager.diskImportModeHandle;

			Boolean isSetScannerInfoSuccess = false;

			// Both exports, ReprocessMode_SetEnable and ReprocessMode_SetScannerInfo, must be
			// found in the import module; if either is missing, nothing is called and the method
			// throws SetScannerInfoToDriverError.
			if (diskImportModeDllHandle != IntPtr.Zero)
			{
				DataSourceManager.ReprocessModeSetEnable reprocessModeSetEnable = null;
				IntPtr targetAddress = Kernel32Native.GetProcAddress(diskImportModeDllHandle, "ReprocessMode_SetEnable");
				if (targetAddress != IntPtr.Zero)
				{
					reprocessModeSetEnable = (DataSourceManager.ReprocessModeSetEnable)Marshal.GetDelegateForFunctionPointer(targetAddress, typeof(DataSourceManager.ReprocessModeSetEnable));
				}

				DataSourceManager.ReprocessModeSetScannerInfo reprocessModeSetScannerInfo = null;
				targetAddress = Kernel32Native.GetProcAddress(diskImportModeDllHandle, "ReprocessMode_SetScannerInfo");
				if (targetAddress != IntPtr.Zero)
				{
					reprocessModeSetScannerInfo = (DataSourceManager.ReprocessModeSetScannerInfo)Marshal.GetDelegateForFunctionPointer(targetAddress, typeof(DataSourceManager.ReprocessModeSetScannerInfo));
				}

				if (reprocessModeSetEnable != null && reprocessModeSetScannerInfo != null)
				{
					// Reprocess mode is enabled before the scanner info is passed, so the module
					// receives the info while in that mode.
					reprocessModeSetEnable(true);

					// The 16-byte scanner info is marshalled into a 16-byte global block, handed
					// to the module by address, and freed right after the call.
					IntPtr memoryPtr3 = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, 16);
					IntPtr memoryPtr4 = Kernel32Native.GlobalLock(memoryPtr3);

					try
					{
						Marshal.StructureToPtr(twainScannerInfo, memoryPtr4, false);
					}
					catch (Exception)
					{
						if (memoryPtr3 != IntPtr.Zero)
						{
							Kernel32Native.GlobalUnlock(memoryPtr3);
							Kernel32Native.GlobalFree(memoryPtr3);
							memoryPtr3 = IntPtr.Zero;
						}
					}
					Kernel32Native.GlobalUnlock(memoryPtr3);

					reprocessModeSetScannerInfo(memoryPtr4);

					Kernel32Native.GlobalFree(memoryPtr3);
					memoryPtr3 = IntPtr.Zero;

					isSetScannerInfoSuccess = true;
				}
			}

			if (!isSetScannerInfoSuccess)
			{
				TwainException twainException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.SetScannerInfoToDriverError, TwainErrorCode.Error);
				Logger.Default.Error(String.Format("Failed to SetScannerInfoToDriver.{0}", Utilities.GetExceptionMessage(twainException)));
				Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
				throw twainException;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
		}

		/// <summary>
		/// フィードがセットされているかどうかをチェックする
		/// </summary>
		/// <returns></returns>
		private Boolean GetFeedLoaded()
		{
			Logger.Default.Debug("DataSource.cs Start:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			Boolean isFeedLoaded = false;
			// With the feeder disabled, paper counts as loaded (true), so flatbed scans are not
			// held back by the feeder-loaded check; with it enabled, the driver's FeederLoaded
			// answer is returned.
			Boolean isFeederEnabled = Capability.GetBoolCapability(Capabilities.FeederEnabled, m_applicationId, m_sourceId, true, false);
			if (isFeederEnabled)
			{
				isFeedLoaded = Capability.GetBoolCapability(Capabilities.FeederLoaded, m_applicationId, m_sourceId, true, false);
			}
			else
			{
				isFeedLoaded = true;
			}
			Logger.Default.Debug("DataSource.cs End:" + System.Reflection.MethodBase.GetCurrentMethod().ToString());
			return isFeedLoaded;
		}
	}
}
