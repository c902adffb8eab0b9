/*
 * Tests the camera queries against an HttpCamera serving a dictionary of settings. NewClient
 * builds a native client aimed at the camera's local port, and each test pairs the
 * initm_ptOldSokDebugEntity call with a resetm_ptOldSokDebugEntity call on the same field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

public unsafe class CameraQueryTests
{
    // The driver keeps the client's address in a 32-bit slot, so it lives in the low native arena.
    static CqhGarnelioHttpClient* NewClient(int port)
    {
        var client = (CqhGarnelioHttpClient*)NativeArena.Alloc(sizeof(CqhGarnelioHttpClient));
        byte[] address = Encoding.ASCII.GetBytes("127.0.0.1:" + port);
        // Copies the ASCII bytes of "host:port" one by one into the client's sbyte address buffer.
        for (int i = 0; i < address.Length; i++) client->m_strServerAddr[i] = (sbyte)address[i];
        client->m_nTimeOut = 5000;
        BravoDex.Module1.initm_ptOldSokDebugEntity(&client->m_ptOldSokDebugEntity, null);
        return client;
    }

    [Fact]
    public void GetModel_AsksTheCameraAndKeepsTheDigitsOfItsAnswer()
    {
        using (var camera = new HttpCamera(0, new Dictionary<string, string> { { "model", "M1365-D" } }))
        {
            CqhGarnelioHttpClient* client = NewClient(camera.Port);

            // Only the digits of the model string are kept: "M1365-D" gives 1365.
            Assert.Equal(1365u, Module1.GetModel(client));

            BravoDex.Module1.resetm_ptOldSokDebugEntity(&client->m_ptOldSokDebugEntity);
        }
    }

    [Fact]
    public void ApplyGopFrames_SendsTheGopSizeToTheRegisterOfTheCamerasModel()
    {
        // Both candidate registers start at "0", so a write to the wrong one would show in the
        // second assertion.
        var settings = new Dictionary<string, string> { { "model", "AV8185DN" }, { "page.3.reg.21", "0" }, { "page.3.reg.100", "0" } };
        using (var camera = new HttpCamera(0, settings))
        {
            CqhGarnelioHttpClient* client = NewClient(camera.Port);
            var setter = (GarnelioGopSetter*)NativeArena.Alloc(sizeof(GarnelioGopSetter));
            Module1.InitGopSetter(setter, client, null);

            Module1.ApplyGopFrames(setter, 30u);

            // For this model the GOP size goes to register 100 of page 3, and register 21 stays
            // untouched.
            Assert.Equal("30", camera["page.3.reg.100"]);
            Assert.Equal("0", camera["page.3.reg.21"]);
            BravoDex.Module1.resetm_ptOldSokDebugEntity(&client->m_ptOldSokDebugEntity);
        }
    }
}
