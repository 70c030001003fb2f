namespace GooglePlayGames.BasicApi {
    /**
     * Utility methods for operations on types defined in {@link CommonTypes}.
     */
    public class CommonTypesUtil {
        /**
         * Determine if a given ResponseStatus is a successful result.
         *
         * @return <code>true</code> iff <code>status</code> represents a
         * successful response.
         */
        public static bool StatusIsSuccess(ResponseStatus status) {
            // Codes greater than zero count as success; zero and negative codes count as failure.
            return (int) status > 0;
        }
    }
}
