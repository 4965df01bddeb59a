<%@ Application Inherits="MvcWriter.MvcApplication" Language="C#" %>
