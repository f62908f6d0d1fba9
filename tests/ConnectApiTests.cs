/*
 * Exercises Bank.ConnectAPI and ConnectAssetBundles against a local TestServer, whose handler
 * picks a fixed reply by how the request path ends and answers any other path with status 500.
 * xUnit builds a new instance for each test, so every test gets its own server, points
 * CONTENT_SERVER at it, and resets the engine and ClientData. A test starts a request, then
 * Engine.RunUntil runs frames until a callback has fired or five seconds pass. server.Count shows
 * how many requests actually reached the network.
 */
using System;
using System.Collections.Generic;
using Bank;
using UnityEngine;
using Xunit;

/// <summary>Bank.ConnectAPI's network path against a small server on 127.0.0.1.</summary>
public class ConnectApiTests : IDisposable
{
    readonly TestServer server;

    public ConnectApiTests()
    {
        // Only the end of the path is matched, so the folder part (players/, items/) can be
        // anything. API_Busy_Page gives status 200 with an HTML body, which is a success code
        // whose body is not JSON.
        server = new TestServer((req, body) =>
        {
            string path = req.Url.AbsolutePath;
            if (path.EndsWith("API_Player_Data_Player")) return (200, "{\"data\":{\"idPlayer\":\"p9\",\"namePlayer\":\"Mali\",\"coin\":120}}");
            if (path.EndsWith("API_Busy_Page")) return (200, "<html>busy</html>");
            if (path.EndsWith("API_DataList_Item")) return (200, "[{\"idItem\":\"i1\",\"indexType\":3},{\"idItem\":\"i2\",\"indexType\":4}]");
            return (500, "{}");
        });
        // Each server has its own Url, so the variable is set again in every constructor before
        // the state is reset.
        Environment.SetEnvironmentVariable("CONTENT_SERVER", server.Url);
        Engine.Reset();
        // Replies are kept in ClientData between calls, so clearing it stops a reply cached by an
        // earlier test from answering this test with no server hit.
        ClientData.ClearData();
    }

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void ReplyIsParsedIntoItsRecordAndKeptForTheNextCall()
    {
        DataAPI.PlayerDataPlayer got = null;
        ConnectAPI.RequestAPI<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", d => got = d);
        Assert.True(Engine.RunUntil(() => got != null, 5));
        Assert.Equal("Mali", got.data.namePlayer);
        Assert.Equal(120, got.data.coin);

        // The repeat is answered from the kept reply before any frame runs, so no RunUntil is
        // needed and the server still counts one hit.
        DataAPI.PlayerDataPlayer again = null;
        ConnectAPI.RequestAPI<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", d => again = d);
        Assert.Equal("p9", again.data.idPlayer);
        Assert.Equal(1, server.Count);
    }

    [Fact]
    public void TopLevelArrayArrivesAsListData()
    {
        DataAPI.DataListItem got = null;
        ConnectAPI.RequestAPI<DataAPI.DataListItem>("items/API_DataList_Item", d => got = d);
        Assert.True(Engine.RunUntil(() => got != null, 5));
        // The reply is a bare JSON array, and it arrives as the record's listData in its original
        // order.
        Assert.Equal(new[] { "i1", "i2" }, got.listData.ConvertAll(i => i.idItem));
    }

    [Fact]
    public void SecondIdenticalRequestMergesIntoTheFirst()
    {
        List<string> calls = new List<string>();
        // Both requests start in the same frame, before any reply. The second joins the first,
        // both callbacks fire in the order they were issued, and one request reaches the server.
        ConnectAPI.RequestAPI<DataAPI.DataListItem>("items/API_DataList_Item", d => calls.Add("first"));
        ConnectAPI.RequestAPI<DataAPI.DataListItem>("items/API_DataList_Item", d => calls.Add("second"));
        Assert.True(Engine.RunUntil(() => calls.Count == 2, 5));
        Assert.Equal(new[] { "first", "second" }, calls);
        Assert.Equal(1, server.Count);
    }

    [Fact]
    public void HttpErrorReachesTheFailCallbackWithItsCode()
    {
        string error = null;
        // No route matches, so the server answers 500. The fail callback's error text holds that
        // code and ends in errorCode_iBC.
        ConnectAPI.RequestAPI<DataAPI.DataListItem>("items/API_Broken_Call", d => error = "ok", (e, path, d) => error = e);
        Assert.True(Engine.RunUntil(() => error != null, 5));
        Assert.Contains("500", error);
        Assert.EndsWith("errorCode_iBC", error);
    }

    [Fact]
    public void ABodyThatDoesNotParseFailsAndCanBeRetried()
    {
        string error = null;
        // This fail callback stores the path argument instead of the message, so the path can be
        // handed to ReconnectAPI.
        ConnectAPI.RequestAPI<DataAPI.DataListItem>("items/API_Busy_Page", d => error = "ok", (e, path, d) => error = path);
        Assert.True(Engine.RunUntil(() => error != null, 5));
        string path = error;
        error = null;
        // The retry goes to the network again, which makes the count 2, and fails the same way
        // with an error ending in errorCode_iBP.
        ConnectAPI.ReconnectAPI<DataAPI.DataListItem>(path, (e, p, d) => error = e);
        Assert.True(Engine.RunUntil(() => error != null, 5));
        Assert.EndsWith("errorCode_iBP", error);
        Assert.Equal(2, server.Count);
    }

    [Fact]
    public void ABundleThatFailedLoadsAgainAfterItsRequestIsCancelled()
    {
        int fails = 0;
        // The load's fail callback is the only one given, and it must run once within five
        // seconds.
        ConnectAssetBundles.LoadAssetBundle<GameObject>("model_character", "lumi", "lumi_uniform", 1, null, null, (e, d, t) => fails++);
        Assert.True(Engine.RunUntil(() => fails == 1, 5));
        // The second wait expects a second failure only after this cancel.
        ConnectAssetBundles.CancelAssetRequest();   // as a page closing does
        ConnectAssetBundles.LoadAssetBundle<GameObject>("model_character", "lumi", "lumi_uniform", 1, null, null, (e, d, t) => fails++);
        Assert.True(Engine.RunUntil(() => fails == 2, 5));
    }
}
