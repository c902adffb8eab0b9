using System;
using System.Net;
using System.Text;
using Xunit;

public unsafe class CameraQueryTests
{
    [Fact]
    public void GetModel_AsksTheCameraAndKeepsTheDigitsOfItsAnswer()
    {
        var listener = FakeCamera.Start(out int port, path => path == "/get?model" ? "model=M1365-D" : "");
        try
        {
            CqhGarnelioHttpClient client = default;
            byte[] address = Encoding.ASCII.GetBytes("127.0.0.1:" + port);
            for (int i = 0; i < address.Length; i++) client.m_strServerAddr[i] = (sbyte)address[i];
            client.m_nTimeOut = 5000;
            BravoDex.Module1.initm_ptOldSokDebugEntity(&client.m_ptOldSokDebugEntity, null);

            Assert.Equal(1365u, Module1.GetModel(&client));

            BravoDex.Module1.resetm_ptOldSokDebugEntity(&client.m_ptOldSokDebugEntity);
        }
        finally { listener.Close(); }
    }
}
