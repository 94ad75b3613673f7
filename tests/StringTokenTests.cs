using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  public class StringTokenTests
  {
    [Fact]
    public void TokenIsFoundUntilItExpires()
    {
      var tokens = new StringTokenCollection();
      var user = ATGuid.NewGuid();
      var session = Guid.NewGuid();
      tokens.AddOrUpdateToken(user, session, "refresh-1", TimeSpan.FromMinutes(5));
      Assert.True(tokens.GetToken(user, session, out var token, out _));
      Assert.Equal("refresh-1", token);

      tokens.AddOrUpdateToken(user, session, "refresh-2", TimeSpan.Zero);
      Assert.False(tokens.GetToken(user, session, out token, out var reason));
      Assert.Contains("expired", reason);
      Assert.False(tokens.GetToken(user, session, out _, out reason));
      Assert.Contains("not found", reason);
    }
  }
}
