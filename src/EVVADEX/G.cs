namespace EVVADEX { public class G { } }
