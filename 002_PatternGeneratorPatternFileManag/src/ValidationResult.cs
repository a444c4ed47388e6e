namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// PatternManager validation result class
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        ///  Validation result valid flag
        /// </summary>
        public bool Valid;

        /// <summary>
        /// Type of the result
        /// </summary>
        public Globals.ResultType Type;

        /// <summary>
        /// Sender of the result
        /// </summary>
        public string Sender;

        /// <summary>
        /// Validation result message
        /// </summary>
        public string Message;

        /// <summary>
        /// Validation result code
        /// </summary>
        public int Code;

        /// <summary>
        /// This holds an arbitrary payload attached to the result. Only the five-argument
        /// constructor sets it.
        /// </summary>
        public object obj;
        
        /// <summary>
        /// Initializes a new instance of the ValidationResult class
        /// </summary>
        /// <param name="valid">True if the data is valid</param>
        /// <param name="message">Message associated with the result</param>
        public ValidationResult(bool valid, string message)
        {
            // Type is not assigned here, so it keeps the default Debug (0).
            Valid = valid;
            Sender = string.Empty;
            Message = message;
            Code = 0;
        }

        /// <summary>
        /// Initializes a new instance of the ValidationResult class
        /// </summary>
        /// <param name="valid">True if the data is valid</param>
        /// <param name="message">Message associated with the result</param>
        /// <param name="type">Type of the result</param>
        public ValidationResult(bool valid, string message, Globals.ResultType type)
        {
            // This overload leaves Sender null, not empty, and Code at 0. Callers that read Sender
            // must allow for null.
            Valid = valid;
            Message = message;
            Type = type;
        }

        /// <summary>
        /// Initializes a new instance of the ValidationResult class
        /// </summary>
        /// <param name="valid">True if the data is valid</param>
        /// <param name="message">Message associated with the result</param>
        /// <param name="sender">Sender of the result</param>
        public ValidationResult(bool valid, string message, string sender)
        {
            // Type keeps its default value of Debug.
            Valid = valid;
            Sender = sender;
            Message = message;
            Code = 0;
        }

        /// <summary>
        /// Initializes a new instance of the ValidationResult class
        /// </summary>
        /// <param name="valid">True if the data is valid</param>
        /// <param name="message">Message associated with the result</param>
        /// <param name="sender">Sender of the result</param>
        /// <param name="errorCode">Code for error</param>
        public ValidationResult(bool valid, string message, string sender, int errorCode)
        {
            // Type keeps its default value of Debug.
            Valid = valid;
            Sender = sender;
            Message = message;
            Code = errorCode;
        }
        /// <summary>
        /// Initializes a new instance of the ValidationResult class
        /// </summary>
        /// <param name="valid">True if the data is valid</param>
        /// <param name="message">Message associated with the result</param>
        /// <param name="sender">Sender of the result</param>
        /// <param name="errorCode">Code for error</param>
        public ValidationResult(bool valid, string message, string sender, int errorCode,object obj)
        {
            // Type keeps its default value of Debug.
            Valid = valid;
            Sender = sender;
            Message = message;
            Code = errorCode;
            this.obj=obj;
        }

    }
}
