/*
 * Runs a single-threaded Thrift server. Serve listens, then accepts one client at a time and feeds
 * its requests to the processor until Process returns false, before accepting the next. Stop sets
 * a flag and closes the listening transport while Serve is blocked, and the loop checks that flag
 * between clients.
 */
using System;
using System.Diagnostics;

using Thrift.Transport;
using Thrift.Protocol;

namespace Thrift.Server {

/// <summary>
/// Simple singlethreaded server for testing
/// </summary>
public class TSimpleServer : TServer {
	
	/// <summary>
	/// Read by the Serve loop and set by Stop; Serve resets it to false after shutting down, so the
	/// same server can serve again.
	/// </summary>
	private bool stop = false;
	
	/// <summary>
	/// Constructors without a given factory use new TTransportFactory and TBinaryProtocol.Factory
	/// instances, separate ones for input and output; a supplied factory is shared by both
	/// directions.
	/// </summary>
	public TSimpleServer(TProcessor processor,
						 TServerTransport serverTransport)
	: base(processor, serverTransport, new TTransportFactory(), new TTransportFactory(),
		new TBinaryProtocol.Factory(), new TBinaryProtocol.Factory(), DefaultLogDelegate) {
	}
	
	public TSimpleServer(TProcessor processor,
						 TServerTransport serverTransport, LogDelegate logDel)
	: base(processor, serverTransport, new TTransportFactory(), new TTransportFactory(),
		new TBinaryProtocol.Factory(), new TBinaryProtocol.Factory(), logDel) {
	}
	
	public TSimpleServer(TProcessor processor,
						 TServerTransport serverTransport,
						 TTransportFactory transportFactory)
	: base(processor, serverTransport, transportFactory, transportFactory,
		new TBinaryProtocol.Factory(), new TBinaryProtocol.Factory(), DefaultLogDelegate) {
	}

	public TSimpleServer(TProcessor processor,
						 TServerTransport serverTransport,
						 TTransportFactory transportFactory,
						 TProtocolFactory protocolFactory)
	: base(processor, serverTransport, transportFactory, transportFactory,
		protocolFactory, protocolFactory, DefaultLogDelegate) {
	}

	public override void Serve() {
		try {
			// If listening fails, the error is logged and Serve returns without entering the loop.
			serverTransport.Listen();
		} catch (TTransportException ttx) {
			logDelegate(ttx.ToString());
			return;
		}
		
		while (!stop)
		{
			TTransport client = null;
			TTransport inputTransport = null;
			TTransport outputTransport = null;
			TProtocol inputProtocol = null;
			TProtocol outputProtocol = null;
			try {
				// The nested using blocks dispose the output transport, then the input transport,
				// then the client when the connection ends, including on exceptions.
				using (client = serverTransport.Accept())
				{
					if (client != null)
					{
						using (inputTransport = inputTransportFactory.GetTransport(client))
						{
							using (outputTransport = outputTransportFactory.GetTransport(client))
							{
								inputProtocol = inputProtocolFactory.GetProtocol(inputTransport);
								outputProtocol = outputProtocolFactory.GetProtocol(outputTransport);
								// A client stays attached for as long as Process returns true; the
								// next Accept happens only after that.
								while (processor.Process(inputProtocol, outputProtocol))
								{}
							}
						}
					}
				}
			} catch (TTransportException ttx) {
				// Transport errors are logged only during shutdown; at other times they are
				// dropped and the loop moves on to the next client.
				if (stop){
					logDelegate("TSimpleServer was shutting down, caught " + ttx.GetType().Name);
				}
			} catch (Exception x) {
				logDelegate(x.ToString());
			}
		}

		// Stop has already closed the transport once, so a failure on this close is only logged.
		if (stop) {
			try {
				serverTransport.Close();
			} catch (TTransportException ttx) {
				logDelegate("TServerTranport failed on close: " + ttx.Message);
			}
			stop = false;
		}
	}
	
	public override void Stop() {
		// The flag is set before the close, so any transport error Serve catches afterwards is
		// treated as part of shutdown.
		stop = true;
		serverTransport.Close();
	}
}

} // namespace Thrift.Server
