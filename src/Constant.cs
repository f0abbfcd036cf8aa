// The App42 application keys; these are placeholders, which the App42 replacement in stubs/ accepts.
public class Constant {
	public string apiKey = "APP42_API_KEY";
	public string secretKey = "APP42_SECRET_KEY";
}
