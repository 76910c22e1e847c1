public class PlatformHelper {

	// the stand-in services (sign-in, score server) are local, so always reachable
	public static bool ConnectedToInternet() {
		return true;
	}
}
