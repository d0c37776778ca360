/*
 * Manages a duplex WCF client proxy to the control service. With no address it uses a local named
 * pipe; otherwise it uses a TCP endpoint on the given host. The constructor builds a channel
 * factory bound to a callback instance. GetControlChannel rebuilds the factory when the requested
 * address differs from the stored one, recreates the proxy when it is missing or not open, and
 * then probes it with Connect. CloseControlChannel closes the current proxy and ignores any error.
 */
using System;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.ServiceModel.Channels;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;

namespace TELDANEX.AlnoRix.Capture.PRO.Model
{
	/// <summary>
	/// ControlChannel管理クラス
	/// </summary>
	public class ControlProcChannnel
	{
		/// <summary>
		/// Rebuilt by Init on every address change; each proxy comes from it through CreateChannel.
		/// </summary>
		DuplexChannelFactory<IControl> ControlFactory;	// ControlChannel通信チャネル

		IControl ControlProxy;	// ControlChannelProxy

		/// <summary>
		/// Receives server-to-client calls through the InstanceContext passed to the factory.
		/// </summary>
		ControlCallBack controlProcCallBack;

		/// <summary>
		/// Holds the address as the caller gave it, so an empty string means the named-pipe
		/// endpoint and is what GetControlChannel compares against.
		/// </summary>
		private string address = string.Empty;

		public ControlProcChannnel(string address = "")
		{
			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", "ControlProcChannnel", MethodBase.GetCurrentMethod()));
			Init(address);
			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "ControlProcChannnel", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Init( string address = "" )
		{
			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", "ControlProcChannnel", MethodBase.GetCurrentMethod()));
			// Saved before the parameter is reassigned to the pipe URI below, so this.address
			// stays empty in that case.
			this.address = address;
			if (string.IsNullOrEmpty(address))
			{
				var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
				// All four timeouts are set to 24 hours, so long calls or idle connections are not
				// cut off early.
				binding.OpenTimeout = new TimeSpan(24, 0, 0);
				binding.CloseTimeout = new TimeSpan(24, 0, 0);
				binding.SendTimeout = new TimeSpan(24, 0, 0);
				binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
				// Raises the default message size limit to Int32.MaxValue bytes.
				binding.MaxReceivedMessageSize = Int32.MaxValue;

				address = string.Format("net.pipe://localhost/{0}", ConstInfo.CONTROL_SERVICE_ADDRESS);

				controlProcCallBack = new ControlCallBack();

				// 通信チャンネル生成
				var instanceContext = new InstanceContext(controlProcCallBack);
				ControlFactory = new DuplexChannelFactory<IControl>(instanceContext, binding, new EndpointAddress(address));
			}
			else
			{
                var binding = new NetTcpContextBinding();
				binding.OpenTimeout = new TimeSpan(24, 0, 0);
				binding.CloseTimeout = new TimeSpan(24, 0, 0);
				binding.SendTimeout = new TimeSpan(24, 0, 0);
				binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
				// Transport security applies only on the TCP path; the pipe binding above uses
				// none.
				binding.Security.Mode = SecurityMode.Transport;

				string controlAddress = string.Format("net.tcp://{0}/{1}", address, ConstInfo.CONTROL_SERVICE_ADDRESS);

				controlProcCallBack = new ControlCallBack();
				// 通信チャンネル生成
				var instanceContext = new InstanceContext(controlProcCallBack);
				ControlFactory = new DuplexChannelFactory<IControl>(instanceContext, binding, new EndpointAddress(controlAddress));
			}
			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "ControlProcChannnel", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// コントロールチャネルの取得(Connectでの接続確認を実施)
		/// </summary>
		/// <returns></returns>
		public IControl GetControlChannel(string address, bool retry = false)
		{
			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", "ControlProcChannnel", MethodBase.GetCurrentMethod()));


			// A stored "" against a requested "host1" closes the old proxy and switches the
			// factory to TCP.
			if (!this.address.Equals(address))
			{
				CloseControlChannel();
				Init(address);
			}

			// A closed or faulted proxy cannot be reopened, so a new one is created from the
			// factory.
			if (ControlProxy == null || ((ICommunicationObject)ControlProxy).State != CommunicationState.Opened)
			{
				// Proxy生成
				CloseControlChannel();
				ControlProxy = ControlFactory.CreateChannel();
			}

			// ターゲットへ接続できること確認
			if (!TestConnect(ControlProxy))
			{
				// At most one retry happens, because the recursive call passes false; the proxy is
				// returned even if that attempt also fails.
				if (retry)
				{
					// 接続できてない場合は、再接続する
					ControlProxy = GetControlChannel(address, false);
				}
			}

			LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "ControlProcChannnel", MethodBase.GetCurrentMethod()));

			return ControlProxy;
		}

		/// <summary>
		/// Controlチャネルのクローズ
		/// </summary>
		public void CloseControlChannel()
		{
			// Errors from closing are swallowed so callers can always go on to rebuild.
			try
			{
				CloseChannel((ICommunicationObject)ControlProxy);
			}
			catch { }
		}

		/// <summary>
		/// コントロールチャネルとの接続テスト
		/// </summary>
		/// <param name="proxy"></param>
		/// <returns></returns>
		private bool TestConnect(IControl proxy)
		{
			bool result = false;
			try
			{
				// Any exception from Connect counts as not connected.
				result = proxy.Connect();
			}
			catch
			{
				result = false;
			}

			return result;
		}

		private void CloseChannel(ICommunicationObject channel)
		{
			try
			{
				if (channel == null)
				{
					LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "ControlProcChannnel", MethodBase.GetCurrentMethod()));
					return;
				}
				// Close is tried first for a graceful shutdown; Abort in finally then releases the
				// channel whether or not Close succeeded.
				channel.Close();
			}
			catch
			{ }
			finally
			{
				channel.Abort();
			}
		}
	}
}
