/*
 * Wraps the MIS web service in one shared HttpClient, based at MIS_URL or localhost:5000. Auth
 * puts Basic credentials on the client's default headers, so every later call, such as
 * GetCompanies, sends the last ones given.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreRia.Models;

namespace WelreRia.Helpers
{
	public class MisClient
	{
		static readonly MisClient Instance = new MisClient();
		readonly HttpClient _http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("MIS_URL") ?? "http://localhost:5000/") };

		public static MisClient GetInstance() => Instance;

		public async Task<bool> Auth(string username, string password)
		{
			_http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password)));
			// Only the status code counts: any non-success answer gives false, while a failed
			// connection throws.
			return (await _http.GetAsync("api/auth").ConfigureAwait(false)).IsSuccessStatusCode;
		}

		public async Task<IEnumerable<Company>> GetCompanies(DateTime date) => JsonConvert.DeserializeObject<IEnumerable<Company>>(await _http.GetStringAsync($"api/companies?date={date:yyyy-MM-dd}").ConfigureAwait(false));
	}
}
