/*
 * Exception for failed schema updates, whose message is built from whatever context the throwing
 * code has. The patch-aware constructor also exposes the patch and the last statement, while the
 * other two constructors leave SchemaPatch and LastCommand null.
 */
using Npgsql;
using System;

namespace PostgresSchemaUpgrade.DbScema
{
    public class DbUpdaterApplyException : Exception
    {
        public readonly string LastCommand;
        public readonly SchemaPatch SchemaPatch;

        public DbUpdaterApplyException(SchemaPatch schemaPatch, string lastCommand, int appliedCommands, Exception inner)
            : base(GenerateMessage(schemaPatch, lastCommand, appliedCommands, inner), inner)
        {
            this.SchemaPatch = schemaPatch;
            this.LastCommand = lastCommand;
        }

        public DbUpdaterApplyException(NpgsqlException inner)
            : base(GenerateMessage(inner), inner)
        {
        }

        public DbUpdaterApplyException(Exception inner)
            : base(GenerateMessage(inner), inner)
        {
        }

        private static string GenerateMessage(NpgsqlException inner)
        {
            // When inner is a PostgresException with a known statement, its SQL is appended;
            // otherwise the null-conditional chain yields null and that part of the message stays
            // empty.
            string message = string.Format("Selhala aktualizace databázového schématu s databázovou chybou\r\n{0}\r\nPříkaz, který způsobil selhání:\r\n{1}", inner.Message, (inner as PostgresException)?.Statement?.SQL);
            return message;
        }

        private static string GenerateMessage(Exception inner)
        {
            string message = string.Format("Selhala aktualizace databázového schématu s neočekávanou chybou\r\n{0}", inner.Message);
            return message;
        }

        private static string GenerateMessage(SchemaPatch schemaPatch, string lastCommand, int appliedCommands, Exception inner)
        {
            // Steps are counted as the manifest step, then each command, then the version write,
            // so the total is Commands.Length + 2 and the failing step is appliedCommands + 1.
            // With no commands, a failure in the version write arrives with appliedCommands 1 and
            // is reported as step 2 of 2.
            string message = string.Format("Selhala aktualizace databázového schématu {0} u databáze s Id:{1} na verzi {2}.\r\nProváděl se {3}. příkaz z {4} a způsobil následující chybu:\r\n{5}\r\nPříkaz, který způsobil selhání:\r\n{6}",
                schemaPatch.SchemaName,
                schemaPatch.Dbid.ToString("N"),
                schemaPatch.SchemaVersion,
                appliedCommands + 1,
                schemaPatch.Commands.Length + 2,
                inner.Message,
                lastCommand
                );
            return message;
        }
    }
}
