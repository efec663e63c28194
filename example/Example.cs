/*
 * Writes one entry from the arguments: file path, second field, then the remaining arguments as
 * lines.
 */
#:project ../src

Logger.FileLogger.Write(args[0], args[1], args[2..]);
