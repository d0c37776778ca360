/*
 * Keeps one WCF client proxy to a barcode detection service over a local named pipe and hands it
 * out on demand. GetBarcodeChannnel rebuilds the channel factory when the caller's address differs
 * from the stored one. It replaces the proxy whenever it is missing or not Opened, then checks it
 * with a Connect call, retrying once on request. The factory, proxy and address fields are shared
 * by every call, and CloseBarcodeChannnel tears the proxy down without raising errors.
 */
using System;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.API;


namespace TELDANEX.AlnoRix.Capture.Proc
{
    public class BarcodeChannnel
    {
        private ChannelFactory<TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode> BarcodeFactory;
        TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode BarcodeProxy;
        string address = string.Empty;

        public BarcodeChannnel(string address = "")
        {
            this.Init(address);
        }

        private void Init(string _address="")
        {
            // Aborting the previous factory releases it before it is replaced; on the first call
            // the field is still null.
            if (null != BarcodeFactory)
            {
                BarcodeFactory.Abort();
            }
            address = _address;
            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            // Every timeout is 24 hours and the message size limit is int.MaxValue, so the binding
            // does not cut off long detection calls or large replies.
            binding.OpenTimeout = new TimeSpan(24, 0, 0);
            binding.CloseTimeout = new TimeSpan(24, 0, 0);
            binding.SendTimeout = new TimeSpan(24, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
            binding.MaxReceivedMessageSize = int.MaxValue;

            // The endpoint always uses the fixed pipe name; the argument only survives in the
            // address field, where it decides whether the next GetBarcodeChannnel call rebuilds.
            _address = string.Format("net.pipe://localhost/{0}", "DetectServiceBarcode");
            BarcodeFactory = new ChannelFactory<TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode>(binding, new EndpointAddress(_address));


        }
        //for barcode detect only
        public TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode GetBarcodeChannnel(string _address, bool retry = false)
        {
            if (!address.Equals(_address))
            {
                this.Init(_address);
            }

            // A closed or faulted proxy cannot be reused, so any state other than Opened closes it
            // and creates a fresh channel from the current factory.
            if (null == BarcodeProxy || ((ICommunicationObject)BarcodeProxy).State != CommunicationState.Opened)
            {
                this.CloseBarcodeChannnel();
                BarcodeProxy = BarcodeFactory.CreateChannel();
            }

            if (!TestConnect(BarcodeProxy))
            {
                if(retry)
                {
                    // The recursive call passes retry as false, so at most one more attempt is
                    // made; the proxy is returned even if the test still failed.
                    BarcodeProxy = this.GetBarcodeChannnel(_address, false);
                }
            }

            return BarcodeProxy;
        }

        //Release client channnel
        public void CloseBarcodeChannnel()
        {
            try
            {
                this.CloseChannel((ICommunicationObject)BarcodeProxy);
            }
            catch
            { 
            }
        }

        private bool TestConnect(TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode proxy)
        {
            bool bSucc = false;

            try
            {
                bSucc = proxy.Connect();
            }
            catch (Exception)
            {
                bSucc = false;
            }

            return bSucc;
        }

        private void CloseChannel(ICommunicationObject channel)
        {
            try
            {
                if(null == channel)
                {
                    return;
                }
 
                channel.Close();
            }
            catch
            {
            }
            finally
            {
                // Abort runs after Close whether Close succeeded or threw, so a channel that
                // refuses Close is still torn down.
                if(null != channel)
                {
                    channel.Abort();
                }
            }
        }
    }
}
