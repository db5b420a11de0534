/*
 * Boots the WebAssembly host with App on #app. Each scope gets an HttpClient based at the app's
 * own address, so DataLoader's relative data/ paths resolve there.
 */
using System;
using System.Net.Http;
using Ganss.Xss;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using MyBlog;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
builder.Services.AddScoped<DataLoader>();
builder.Services.AddSingleton(new HtmlSanitizer());
await builder.Build().RunAsync();
