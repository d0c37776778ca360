using System;

namespace TELDANEX.ScandAllPRO
{
	/// <summary>
	/// スキャナ状態クラス。
	/// </summary>
	public class FiScn
	{
		/// <summary>
		/// 内部スキャナ制御クラス
		/// </summary>
		private FiScnCli execFiScnCli;

		/// <summary>
		/// スキャナ状態 コンストラクタ
		/// </summary>
		/// <param name="fiScnCli">本体アプリからの命令を実行するスキャナ制御クラス</param>
		internal FiScn(FiScnCli fiScnCli)
		{
			//スキャナ制御クラスを保持
			execFiScnCli = fiScnCli;
		}

		/// <summary>
		///  スキャナボタン状態を取得します。
		/// </summary>
		/// <returns>
		///  読込み開始ボタンが押されている場合は true 、押されてなければ、false を設定します。
		/// </returns>
		public bool IsPressScannerButton()
		{
			try{
				if( execFiScnCli == null ){
					throw new ScandAllPROException( 1170 );
				}
				bool pressScnBtn = false;
				// A false return means the query failed, not that the button is up; only a true
				// return makes pressScnBtn meaningful.
				if( !execFiScnCli.IsPressScannerButton( ref pressScnBtn ) ){
					throw new ScandAllPROException( 1170 );
				}
				return pressScnBtn;
			}catch( ScandAllPROException e ){
				// Rethrowing here keeps product errors from being wrapped again by the general
				// catch below, so callers see the original code.
				throw e;
			}catch( Exception e ){
				throw new ScandAllPROException(
					1170,
					e);
			}
		}

		/// <summary>
		///  スキャナ状態初期化クラスが有効かどうかを判定します。
		/// </summary>
		/// <returns>
		///  スキャナ状態初期化クラスが初期化されているときは true 、
		///  初期化されていないときは false を返します。
		/// </returns>
		public bool IsFiScnExist()
		{
			// No control means no scanner state, so report false instead of throwing.
			if( execFiScnCli == null ){
				return false;
			}
			return execFiScnCli.IsFiScnExist();
		}
	}
}
